/*
 * Declares PopupCommon, a PopupBase subclass that adds no members of its own.
 */
namespace SELRATRA {
    public class PopupCommon : PopupBase {
    }
}
