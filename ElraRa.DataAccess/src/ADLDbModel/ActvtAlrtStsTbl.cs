/*
 * Entity for an alert status row; AlertHandlerDataAccess reads and rewrites these rows by iCpId,
 * iAlrtHndlrId and iSubStsGrpId. Each row also carries an event code, closing data, several
 * timestamps, a RawId, and collections of attributes and notifications.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtAlrtStsTbl
{
    public int iAlertStatusId { get; set; }

    public int? iAlertQId { get; set; }

    public int? iGrpId { get; set; }

    public int iAlertTypeId { get; set; }

    public int iAlertStstus { get; set; }

    /// <summary>
    /// When the handler code picks a panel's latest row, this is the second sort key after
    /// iSubStsGrpId.
    /// </summary>
    public DateTime? dStatusDateTime { get; set; }

    public string sAlrt { get; set; }

    public int? iCpId { get; set; }

    public string sPrm1 { get; set; }

    public string sPrm2 { get; set; }

    public string sPrm3 { get; set; }

    public int? iAlrtHndlrId { get; set; }

    /// <summary>
    /// Nullable. UpdateActvtAlrtStsTblAndGetMaxSubStsGrpId reads the table-wide maximum of this
    /// column and writes it back; a null on the latest row counts as 0, which skips the rewrite.
    /// </summary>
    public int? iSubStsGrpId { get; set; }

    public string sAlertInfo { get; set; }

    public DateTime? AlertCloseTime { get; set; }

    public int? AlertCloseCode { get; set; }

    public int RuleId { get; set; }

    public int? EventCode { get; set; }

    public int? EAlertTypeId { get; set; }

    public DateTime? ServerUtcTime { get; set; }

    public DateTime? PanelTime { get; set; }

    public DateTime? PanelUtcTime { get; set; }

    public string overrideClosingUser { get; set; }

    public int? BaseDeviceType { get; set; }

    public DateTime? CreatedUtc { get; set; }

    public Guid RawId { get; set; }

    public virtual ICollection<AlertAttributes> AlertAttributes { get; set; } = new HashSet<AlertAttributes>();

    public virtual ICollection<UserNotifications> UserNotifications { get; set; } = new HashSet<UserNotifications>();
}
