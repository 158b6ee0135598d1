/*
 * Reads panel search results, panel command definitions, configuration validation schemas and
 * out-of-home durations from the HC_DBEntities context, and maps the rows onto interface instances
 * resolved from IocManager.Instance. Each of the four public methods opens its own context in a
 * using block and finishes reading from it before returning, so nothing handed back still depends
 * on the context. CommandsDetailsList fills argument list values through the private helper, and
 * the schema lookup turns the requested version string into an integer before comparing it with
 * version ranges.
 */
using LORRITOR.Zeus.Core.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Aspects;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Logging;

namespace ElraRa.DataAccess;

public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
{
    #region Public Methods

    /// <summary>
    /// The filtered query from GetPanelsByFilters is ordered by Account before paging, so Skip and
    /// Take cut pages from one fixed order. Each row becomes a resolved
    /// IPanelsDetailsSearchResultPanelData that is added to result.Panels.
    /// </summary>
    public IPanelsDetailsSearchResult PanelsDetailsSearch(IPanelSearchFilter filters)
    {
        using (var db = new ADLDbModel.HC_DBEntities())
        {
            IPanelsDetailsSearchResult result = IocManager.Instance.Resolve<IPanelsDetailsSearchResult>();

            IQueryable<vwPanelSearch> query = GetPanelsByFilters(filters, db);
            query = query.OrderBy(o => o.Account);
            // Count runs on the filtered but unpaged query, so ResultCount is the total number of
            // matches. For example, 250 matches with Skip 100 and Take 50 give a ResultCount of
            // 250 and 50 entries in Panels.
            result.ResultCount = query.Count();

            if (filters.Skip != null)
                query = query.Skip(filters.Skip.Value);

            if (filters.Take != null)
                query = query.Take(filters.Take.Value);

            // The query runs here, inside the using block, because the context is disposed once
            // the method returns.
            foreach (var panel in query)
            {
                var panelResult = IocManager.Instance.Resolve<IPanelsDetailsSearchResultPanelData>();
                panelResult.Id = panel.CpId;
                panelResult.Vendor = panel.VendorName;
                panelResult.Account = panel.Account;
                panelResult.SerialNumber = panel.SerialNumber;
                panelResult.ServicePackage = panel.CodeName;
                panelResult.PanelDeviceType = (PanelDeviceTypes)panel.DeviceType;
                panelResult.UserName = panel.UserName;
                panelResult.MobilePhoneNumber = panel.SimNum;
                // Version is set only when all three parts are non-blank. Parts "4", "2" and ""
                // leave Version unset, and parts "4", "2" and "7" give "4.2.7".
                if (!string.IsNullOrWhiteSpace(panel.MajorSoftwareVersion) &&
                    !string.IsNullOrWhiteSpace(panel.MinorSoftwareVersion) &&
                    !string.IsNullOrWhiteSpace(panel.MicroSoftwareVersion))
                {
                    panelResult.Version =
                        $"{panel.MajorSoftwareVersion}.{panel.MinorSoftwareVersion}.{panel.MicroSoftwareVersion}";
                }

                // The stored integer is cast to PanelCommunicationModuleTypes and its names are
                // joined with commas. A null column leaves CommunicationModules unset.
                if (panel.OnboardCommunicationModules != null)
                    panelResult.CommunicationModules =
                        string.Join(",",
                            ((PanelCommunicationModuleTypes)panel.OnboardCommunicationModules.Value)
                                .ToStringArray());

                // When both timestamps are null the status is NotCommunicated. A set offline-alert
                // time gives Offline whatever the update time is, and an update time with no alert
                // time gives Online.
                if (panel.PanelOnlineStateOfflineAlertSentUtc == null &&
                    panel.PanelOnlineStateUpdatedUTC == null)
                    panelResult.Status = CommunicationStatusEnum.NotCommunicated;
                else
                    panelResult.Status = panel.PanelOnlineStateOfflineAlertSentUtc == null
                        ? CommunicationStatusEnum.Online
                        : CommunicationStatusEnum.Offline;

                result.Panels.Add(panelResult);
            }

            return result;
        }
    }
    /// <summary>
    /// A null guid returns every command type that has at least one panel type link, and a given
    /// guid narrows the result to matching rows. Command types without panel type links are never
    /// returned.
    /// </summary>
    public List<IPanelCommandType> CommandsDetailsList(Guid? guid)
    {
        using (var db = new ADLDbModel.HC_DBEntities())
        {
            List<IPanelCommandType> result = new List<IPanelCommandType>();

            foreach (var item in db.PanelCommandTypes.Where(o => o.PanelCommandTypePanelTypes.Any() && (guid == null || o.guid == guid)))
            {
                var current = IocManager.Instance.Resolve<IPanelCommandType>();
                current.Id = item.Id;
                current.Guid = item.guid;
                current.Code = item.Code;
                current.Name = item.Name;
                current.Description = item.Description;
                // Enum.Parse is case-sensitive and throws ArgumentException when the stored name
                // is not a member of the enum. The parses below for device type, argument name and
                // argument type behave the same way.
                current.CommandCode = (BatchFilePanelCommandCodesEnum)
                                      Enum.Parse(typeof(BatchFilePanelCommandCodesEnum), item.CommandCodeName);
                current.PanelVersions = new List<IPanelDeviceTypeVersionRanges>();
                // The navigation collections are read while the context is still open. Each link
                // contributes one version range with its device type parsed from its stored name.
                foreach (var type in item.PanelCommandTypePanelTypes)
                {
                    var panelType = IocManager.Instance.Resolve<IPanelDeviceTypeVersionRanges>();
                    panelType.Id = type.PanelTypeVersionRangeId;
                    panelType.MinimalVersion = type.PanelTypeVersionRange.MinimalVersion;
                    panelType.MaximalVersion = type.PanelTypeVersionRange.MaximalVersion;
                    panelType.PanelDevice = (PanelDeviceTypes)Enum.Parse(typeof(PanelDeviceTypes),type.PanelTypeVersionRange.PanelDeviceType);
                    current.PanelVersions.Add(panelType);
                }
                current.Arguments = new List<IPanelCommandArgumentType>();
                foreach (var argument in item.PanelCommandArguments)
                    {
                    // The stored Type string is passed to Resolve together with the interface, and
                    // the same string is parsed into the DTO's Type. The resolved instance gets
                    // its data through Init(dto) instead of through property setters.
                    var arg = IocManager.Instance.Resolve<IPanelCommandArgumentType>(argument.Type);

                    // Values stays null, not an empty list, when the argument has no list values.
                    DTOPanelCommandArgumentType dto = new DTOPanelCommandArgumentType
                    {
                        Id = argument.Id,
                        Guid = argument.guid,
                        Name = argument.Name,
                        CommandArgumentName =
                            (BatchFilePanelCommandArgumentCodesEnum)Enum.Parse(
                                typeof(BatchFilePanelCommandArgumentCodesEnum), argument.CommandArgumentName),
                        IsMandatory = argument.IsMandatory,
                        Description = argument.Description,
                        StringLength = argument.StringLength,
                        MinimalValue = argument.MinValue,
                        MaximalValue = argument.MaxValue,
                        Type = (PanelCommandArgumentTypes)Enum.Parse(typeof(PanelCommandArgumentTypes), argument.Type),
                        DataSourceName = argument.DataSourceName,
                        Values = argument.PanelCommandArgumentListValues.Any()
                            ? getPanelCommandArgumentListValueItems(argument.PanelCommandArgumentListValues.ToList())
                            : null
                    };

                    arg.Init(dto);
                    current.Arguments.Add(arg);

                    }
                result.Add(current);
            }

            return result;
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Copies Id, Description and Value into one resolved item per row and keeps the input order.
    /// An empty list would give an empty result, but the only caller passes a list only when it has
    /// entries.
    /// </summary>
    private List<IPanelCommandArgumentListValueItem> getPanelCommandArgumentListValueItems(List<PanelCommandArgumentListValues> items){
        List<IPanelCommandArgumentListValueItem> result = new List<IPanelCommandArgumentListValueItem>();
        foreach (var item in items)
        {
            var current = IocManager.Instance.Resolve<IPanelCommandArgumentListValueItem>();
            current.Id = item.Id;
            current.Description = item.Description;
            current.Value = item.Value;
            result.Add(current);
        }

        return result;
    }

    #endregion


    #region Schampions

    /// <summary>
    /// Loads schemas linked both to the filter's service package and to a version range for its
    /// device type that contains the version, where a missing maximum means no upper bound. Every
    /// default schema is loaded as well, and one row is then chosen and mapped.
    /// </summary>
    public IPanelInformationValidationSchemaType GetPanelConfigurationInformation(IConfigurationInformationFilter filters)
    {
        // The version is compared as an integer against MinimumVersion and MaximumVersion in the
        // query below.
        var intVersion = ConvertVersionStringToInt(filters.Version);

        using (ADLDbModel.HC_DBEntities db = new ADLDbModel.HC_DBEntities())
        {
            var alarmValidationSchemas = db.PanelInformationValidationSchemas
                                            .Where(o =>
                                                    (o.PanelInformationServicePackages
                                                        .Any(z => z.ServicePackageId == filters.ServicePackageId) &&
                                                    o.PanelInformationPanelVersions.Any(z =>
                                                            z.PanelVersionRange.PanelDeviceType ==
                                                                filters.PanelDeviceType.ToString() &&
                                                            z.PanelVersionRange.MinimumVersion <= intVersion &&
                                                            (!z.PanelVersionRange.MaximumVersion.HasValue ||
                                                            z.PanelVersionRange.MaximumVersion >= intVersion))
                                                    ) || o.IsDefault)
                                            .ToList();

            ADLDbModel.PanelInformationValidationSchemas dbAlarmValidationSchema = null;
            // With several rows the first non-default one wins, so a matching schema beats the
            // default. With a single row that row is used even if it is the default. If several
            // rows are returned and all of them are defaults, the method returns null.
            if (alarmValidationSchemas.Count > 1)
            {
                dbAlarmValidationSchema = alarmValidationSchemas.FirstOrDefault(o => o.IsDefault == false);
            }
            else
            {
                dbAlarmValidationSchema = alarmValidationSchemas.FirstOrDefault();
            }

            if (dbAlarmValidationSchema != null)
            {
                var alarmValidationSchema = IocManager.Instance.Resolve<IPanelInformationValidationSchemaType>();
                alarmValidationSchema.Id = dbAlarmValidationSchema.Id;
                alarmValidationSchema.GuidKey = dbAlarmValidationSchema.Guid;
                alarmValidationSchema.JsonData = dbAlarmValidationSchema.JsonData;
                alarmValidationSchema.Description = dbAlarmValidationSchema.Description;
                alarmValidationSchema.CommunicationTypes = dbAlarmValidationSchema.CommunicationTypes;

                return alarmValidationSchema;
            }

            // Reached when no schema matched and no default exists.
            return null;
        }
    }
    #endregion
    #region OutOfHomeConfig
    /// <summary>
    /// Only the time of day of the argument is used. All rows are loaded and the first one in list
    /// order whose inclusive StartTime to EndTime span contains that time supplies the duration. A
    /// span whose start is later than its end, such as 22:00 to 06:00, never matches: 23:00 is at
    /// or after 22:00 but not at or before 06:00.
    /// </summary>
    public int GetOutOfHomeDurationFromConfigForTime(DateTime time)
    {
        DateTime currentTime = time;
        using (ADLDbModel.HC_DBEntities db = new ADLDbModel.HC_DBEntities())
        {
            // Fetch all the configs from the database
            var configs = db.OutOfHomeConfigTable.ToList();

            // Find the config that matches the current time
            var config = configs.FirstOrDefault(o => 
                currentTime.TimeOfDay >= o.StartTime && 
                currentTime.TimeOfDay <= o.EndTime);
            // Return the duration if found, otherwise default to 0
            return config?.Duration ?? 0;
        }
    }

    #endregion
}
