/*
 * Result kinds a dialog can show: success or error.
 */
namespace EscortService.escort.page {
    enum DialogType {
        succ, err,
    }
}
