/*
 * Declares status and usability enums with implicit values, so success is 0, false is 0 and true
 * is 1.
 */
namespace Zentevik.EvvaVex.Public.Constant
{
    public enum DORLELIOMediaStatusConstants
    {
        DORLELIO_STATUS_CODE_SUCCESS
    }

    public enum DORLELIOMediaUsableResultsConstants
    {
        DORLELIO_USABLE_FALSE,
        DORLELIO_USABLE_TRUE
    }
}
