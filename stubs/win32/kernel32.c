/* Stand-in for kernel32's GetVersionEx, the one Windows function that Vault's jobs call here (Mono has none).
   Loaded with LD_PRELOAD, it fills the OSVERSIONINFO it is given with no service pack and returns non-zero. */
#include <string.h>

struct os_version_info {
    int size;
    int major_version;
    int minor_version;
    int build_number;
    int platform_id;
    char service_pack[128];
};

int GetVersionEx(struct os_version_info *info) {
    memset(&info->major_version, 0, sizeof(*info) - sizeof(info->size));
    return 1;
}
