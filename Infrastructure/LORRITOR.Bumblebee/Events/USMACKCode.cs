/*
 * Codes are numbered in declaration order from NoAck at zero to SycSuccess at 27.
 * MessageFactoryBag casts the two digits after USM straight to this type, so "02" reads as
 * BusyAccount. Reordering or inserting members changes every reading, and digits above 27 give
 * unnamed values.
 */
namespace LORRITOR.Bumblebee.Events
{
    /// <summary>
    /// A panel's answer code in the acknowledgement of a user message (command).
    /// </summary>
    public enum USMACKCode
    {
        NoAck,
        ACKCode_Execute,
        BusyAccount,
        BadPriority,
        NoArmCode,
        DSTTime,
        NoPathFound,
        NoOpration,
        WrongAccount,
        NotInList,
        NoNeedToChange,
        FragmetedCommnad,
        Timeout,
        DELETED,
        WrongOccupancy,
        CardMustBeActive,
        PINNotFound,
        OrginalPINBad,
        PINCodeSame,
        FailedToAddCredential,
        FailedToUpdateCredential,
        FailedToDeleteCredential,
        CredentialAlreadyDefined,
        SycPanelInsufficientAdmin,
        SycTimeout,
        SycCommandNotSupported,
        SycInvalidDataLength,
        SycSuccess
    }
}
