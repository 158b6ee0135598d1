/*
 * Result codes: two failure kinds and success.
 */
namespace BL.Maintenance.PushConfig
{
    public enum eError
    {
        /// <summary>
        /// Value 0, so an unset eError defaults here, not to OK.
        /// </summary>
        ERROR_INVALID_CNFIG_SETID,
        SAVE_ERROR,
        OK
    }
}
