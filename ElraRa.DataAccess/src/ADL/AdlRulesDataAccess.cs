/*
 * Loads and saves ADL rule configurations for a panel through the HC_DBEntities context. GetRules
 * reads the emergency periods and rules of the panel's active config set into an IAdlAccountRules
 * built from IoC and the rule factory. SaveRules writes fresh copies of every period and rule
 * under a new config set id and makes that set active. GetRulesForOldAnalytics reads the legacy
 * activity scenario tables and expands each matching row into one or more rule DTOs per room. In
 * both GetRules and SaveRules, periods are handled before rules, because each rule is linked to a
 * period already built in the same call.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;
using ElraRa.Infrastructure.Interfaces.Services;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Logging;
using Microsoft.EntityFrameworkCore;

namespace ElraRa.DataAccess.ADL
{
    /// <summary>
    /// Holds only injected collaborators and a logger; each public method opens and disposes its
    /// own HC_DBEntities, so calls share no database state.
    /// </summary>
    public class AdlRulesDataAccess : BaseDataAccess, IAdlRulesDataAccess
    {
        private readonly IRuleFactory _ruleFactory;
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;
        /// <summary>
        /// Supplies the new config set id that every SaveRules call writes its rows under.
        /// </summary>
        private readonly IRulesConfigsetProvider _rulesConfigsetProvider;
        /// <summary>
        /// Reads the config set currently active for a panel and definition type; GetRules and
        /// GetRulesForOldAnalytics filter their rows by it.
        /// </summary>
        private readonly IPanelConfigSetDataAccess _panelConfigSetDataAccess;
        /// <summary>
        /// Supplies the UTC time stored with the config set switch in SaveRules.
        /// </summary>
        private readonly IDateTimeProvider _dateTimeProvider;
        /// <summary>
        /// ActivityTypeLogic value whose rooms are the bathroom installations in device group 20,
        /// not installations matched on the activity type itself.
        /// </summary>
        private const int COMBINED_ACTVT_BASE = 20;
        /// <summary>
        /// ActivityTypeLogic given to devices with ids above 100; the room id is then the device id
        /// minus 100.
        /// </summary>
        private const int NON_ADL_DV_TYPE_ID = 0;
        private const int BATHROOM_TYPE = 5; // Type = 0, 5 Activity type
        /// <summary>
        /// Used to record a panel that has neither an active analytic config set nor any scenario
        /// rows.
        /// </summary>
        private readonly Logger _logger = new(typeof(AdlRulesDataAccess), Infrastructure.Logging.Entites.ElraRaLogicalUnit.Analytics);

        /// <summary>
        /// Stores the collaborators as given; nothing is checked here.
        /// </summary>
        public AdlRulesDataAccess(IRuleFactory ruleFactory,
            IPanelsDataManagerAdl panelsDataManagerAdl,
            IRulesConfigsetProvider rulesConfigsetProvider, 
            IPanelConfigSetDataAccess panelConfigSetDataAccess,
            IDateTimeProvider dateTimeProvider
            )
        {
            _ruleFactory = ruleFactory;
            _panelsDataManagerAdl = panelsDataManagerAdl;
            _rulesConfigsetProvider = rulesConfigsetProvider;
            _panelConfigSetDataAccess = panelConfigSetDataAccess;
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Builds the emergency rules of a panel from the RuleAccountRules and RuleAccountPeriods
        /// rows of its active config set.
        /// </summary>
        public IAdlAccountRules GetRules(string accountIdentifier, int panelId)
        {
            // A panelId of 0 means only the account is known, so the panel id is looked up from
            // it; GetRules("A1", 7) uses 7 with no lookup.
            int cpId = panelId == 0 ? _panelsDataManagerAdl.GetPanelIdByAccountIdentifier(accountIdentifier).Value : panelId;
            // Only rows of this config set are read, so the older sets left behind by each
            // SaveRules call are ignored.
            var panelConfigSet = _panelConfigSetDataAccess.GetPanelConfigSet(cpId, AdlRuleDefinitionTypeEnum.Emergency);

            using (var context = new HC_DBEntities())
            {
                // The concrete result type comes from the IoC registration, not from this class.
                var result = IocManager.Instance.Resolve<IAdlAccountRules>();
                result.PanelId = cpId;

                //get the rules for the current adl config set
                result.AccountIdentifier = String.IsNullOrWhiteSpace(accountIdentifier) ? _panelsDataManagerAdl.GetPanelAccountByCpId(panelId) : accountIdentifier;
                result.ConfigurationSetId = panelConfigSet;
                // With no CpTbl row for the account, FirstOrDefault yields null and the panel info
                // comes back without a device type.
                result.PanelInfo = GetRulesPanelInfo(context.CpTbl.FirstOrDefault(o => o.Account == result.AccountIdentifier));

                // Both queries are materialized with ToList while the context is still open.
                var rules = context.RuleAccountRules.Where(o => o.PanelId == cpId && o.RuleSetId == panelConfigSet).ToList();
                var periods = context.RuleAccountPeriods.Where(o => o.PanelId == cpId && o.RuleSetId == panelConfigSet).ToList();

                // With nothing stored, the result still carries panel id, account, config set and
                // panel info, but no periods or rules.
                if (!rules.Any() && !periods.Any())
                    return result;

                // Periods are added first so the rule loop can find them in result.Periods.
                foreach (var period in periods)
                {
                    var resultPeriod = IocManager.Instance.Resolve<IAdlRulePeriod>();
                    resultPeriod.Is24Hours = period.Is24Hours;
                    resultPeriod.Editable = period.Editable;
                    // Missing start or end times are not copied, so the resolved period keeps its
                    // own default for them.
                    if (period.EndTime != null)
                        resultPeriod.EndTime = (DateTime)period.EndTime;
                    if (period.StartTime != null)
                        resultPeriod.StartTime = (DateTime)period.StartTime;
                    resultPeriod.Id = period.Id;
                    resultPeriod.Name = period.Name;
                    resultPeriod.SystemId = period.SystemId;
                    // Enum.ToObject converts the stored int without checking it, so an undefined
                    // value stays as a bare numeric enum value.
                    var definitionType = (AdlRuleDefinitionTypeEnum)Enum.ToObject(typeof(AdlRuleDefinitionTypeEnum), period.DefinitionType);
                    resultPeriod.PeriodDefinitionType = definitionType;

                    result.AddOrUpdate(resultPeriod, true);
                }

                foreach(var rule in rules)
                {
                    // The factory is always asked for an Emergency rule, but RuleDefinitionType is
                    // then overwritten with the stored value.
                    var resultRule = _ruleFactory.CreateRule((AdlRuleTypeEnum)rule.RuleType, AdlRuleDefinitionTypeEnum.Emergency);
                    resultRule.Editable = rule.Editable;
                    resultRule.Enabled = rule.Enabled;
                    resultRule.Id = rule.Id;
                    resultRule.Name = rule.Name;
                    resultRule.SystemId = rule.SystemId;
                    resultRule.RuleDefinitionType = (AdlRuleDefinitionTypeEnum)Enum.ToObject(typeof(AdlRuleDefinitionTypeEnum), rule.DefinitionType);

                    //set the period
                    if (resultRule is IAdlRuleBaseWithPeriod && result.Periods != null)
                    {
                        // The stored PeriodId is matched against period database ids, but the rule
                        // refers to the period by its SystemId in a new IAdlRuleSystemId; if
                        // nothing matches, the rule's PeriodId stays unset.
                        var resultPeriod = result.Periods.FirstOrDefault(p => p.Id == rule.PeriodId);

                        if(resultPeriod != null)
                        {
                            var resultPeriodId = IocManager.Instance.Resolve<IAdlRuleSystemId>();
                            resultPeriodId.SystemId = resultPeriod.SystemId;

                            (resultRule as IAdlRuleBaseWithPeriod).PeriodId = resultPeriodId;
                        }
                    }

                    //set weekdays
                    if (resultRule is IAdlRuleWeekdays)
                        (resultRule as IAdlRuleWeekdays).DaysOfWeek = (AdlRuleDayOfWeekEnum)(rule.WeekDays ?? default(int));

                    //set num detections
                    if (resultRule is IAdlRuleMaxDetections)
                        (resultRule as IAdlRuleMaxDetections).NumOfDetectionsValue = rule.Detections ?? default(int);

                    //set duration
                    if (resultRule is IAdlRuleDuration)
                        (resultRule as IAdlRuleDuration).DurationValue = rule.Duration ?? default(int);

                    //set group device id
                    if (resultRule is IAdlRuleGroupDevice)
                    {
                        (resultRule as IAdlRuleGroupDevice).GroupDeviceId = rule.GroupDeviceId ?? default(int);
                        (resultRule as IAdlRuleGroupDevice).IsGroup = rule.IsGroupDevice ?? default(bool);
                    }

                    //set group device list
                    if (resultRule is IAdlRuleGroupDeviceList)
                    {
                        (resultRule as IAdlRuleGroupDeviceList).GroupDeviceList = !string.IsNullOrEmpty(rule.GroupDeviceList)
                            ? Array.ConvertAll<string, int>(rule.GroupDeviceList.Split(','), int.Parse)
                            : null;
                        (resultRule as IAdlRuleGroupDeviceList).IsGroup = rule.IsGroupDevice ?? default(bool);
                    }

                    //set delay
                    if (resultRule is IAdlRuleDelay)
                        (resultRule as IAdlRuleDelay).DelayValue = rule.Delay ?? default(int);

                    //add or update the rule
                    result.AddOrUpdate(resultRule, true);
                }

                // Weekdays, detections, duration, delay and group values left null in the row are
                // read as 0 or false; a GroupDeviceList "3,7" becomes [3, 7].
                return result;
            }
        }

        /// <summary>
        /// Builds the analytics rule set from the legacy ActvtSceDataTbl and ActvtScenarioTbl rows
        /// instead of the RuleAccount tables.
        /// </summary>
        public AdlAccountRulesAnalyticsDto GetRulesForOldAnalytics(int panelId)
        {
            var result = new AdlAccountRulesAnalyticsDto()
            {
                PanelId = panelId
            };

            using (var context = new HC_DBEntities())
            {
                // A value of 0 or less means no analytic config set is recorded for the panel, so
                // one is derived from the scenario tables.
                var configSet = _panelConfigSetDataAccess.GetPanelConfigSet(panelId, AdlRuleDefinitionTypeEnum.Analytic);

                if (configSet <= 0)
                {
                    // Takes the highest scenario config set id among scenarios joined to this
                    // panel's rows; the cast to int? makes Max return null on no rows instead of
                    // throwing.
                    var analyticsScenConfigSetId = context.ActvtSceDataTbl
                        .Join(context.ActvtScenarioTbl, rule => rule.iActvtScenarioId, period => period.iActvtScenarioId, (rule, period) => new { rule, period })
                        .Where(x => x.rule.iCpId == panelId)
                        .Max(x => (int?)x.period.iScenCnfigSetId);

                    // With no scenario rows at all, the panel has nothing to export, so the error
                    // is logged and the call fails.
                    if(analyticsScenConfigSetId == null)
                    {
                        var msg = $"Panel {panelId} has no analytic rules";
                        _logger.ErrorWithoutException(nameof(GetRulesForOldAnalytics), panelId, msg);
                        throw new AdlConfigFileCreationValidationException(msg);
                    }

                    configSet = analyticsScenConfigSetId.Value;
                }


                // Keeps this panel's rows in the chosen set with alert type 1, 2 or 4, then groups
                // them in memory by scenario after AsEnumerable, so each group becomes one period.
                var rules = context.ActvtSceDataTbl.Where(
                    o => o.ActvtScenarioTbl.iActvtScenarioId == o.iActvtScenarioId &&
                    o.ActvtScenarioTbl.iScenCnfigSetId == configSet &&
                    o.iCpId == panelId &&
                    (o.iAlertType == 1 || o.iAlertType == 2 || o.iAlertType == 4))
                    .Select(o => new { Rule = o, Period = o.ActvtScenarioTbl })
                    .AsEnumerable()
                    .GroupBy(o => o.Period)
                    .ToList();

                result.ConfigSetId = configSet;

                foreach (var rulesGroup in rules)
                {
                    var period = rulesGroup.Key;
                    // The name is trimmed, and start and end are read with .Value, so both times
                    // must be present on the scenario.
                    var resultPeriod = new AdlAccountRulesAnalyticsPeriodDto()
                    {
                        Name = rulesGroup.Key.Text.Trim(),
                        StartTime = rulesGroup.Key.StartTime.Value,
                        EndTime = rulesGroup.Key.EndTime.Value,
                        PeriodId = period.iActvtScenarioId,
                    };
                    // Only 00:00:00 to 23:59:59 counts as 24 hours; 00:00:00 to 23:59:00 gives
                    // false.
                    resultPeriod.Is24Hours = (resultPeriod.StartTime.Hour == 0 && resultPeriod.StartTime.Minute == 00 && resultPeriod.StartTime.Second == 0 && resultPeriod.EndTime.Hour == 23 && resultPeriod.EndTime.Minute == 59 && resultPeriod.EndTime.Second == 59);

                    // The period is kept even when none of its rows produces a rule.
                    result.Periods.Add(resultPeriod);

                    foreach (var rule in rulesGroup)
                    {
                        var activtyRule = rule.Rule;
                        AdlAccountRulesAnalyticsRuleDto ruleDto = null;

                        // Rows without an alert type leave ruleDto null and are skipped.
                        if (activtyRule.iAlertType.HasValue)
                        {
                            switch (activtyRule.iAlertType.Value)
                            {
                                // Empty Alot
                                case (int)AdlAccountRuleTypeEnum.LowActLimit:

                                    // iParm1 becomes the detection count, capped at 255: 300 gives
                                    // 255, 40 stays 40.
                                    ruleDto = new AdlAccountRulesAnalyticsRuleLowActivityDto();

                                    var durationValueLow = activtyRule.iParm1.Value;
                                    ((AdlAccountRulesAnalyticsRuleLowActivityDto)ruleDto).NumOfDetectionsValue = (durationValueLow > 255) ? 255 : durationValueLow;
                                    break;

                                // Possible Fall 
                                case (int)AdlAccountRuleTypeEnum.MotionInZone:
                                // Both alert types become a possible-fall rule whose iParm1
                                // duration is capped at 1275: 1500 gives 1275.
                                case (int)AdlAccountRuleTypeEnum.NoMotionAfterSitBed:

                                    // Device id 2 leaves ruleDto null, so the row is dropped.
                                    if (activtyRule.iDevId.Value != 2)
                                    {
                                        ruleDto = new AdlAccountRulesAnalyticsRulePossibleFallDto();

                                        var durationValue = activtyRule.iParm1.Value;
                                        ((AdlAccountRulesAnalyticsRulePossibleFallDto)ruleDto).DurationValue = (durationValue > 1275) ? 1275 : durationValue;

                                    }
                                    break;
                                // Any other alert type produces no rule.
                                default:
                                    break;
                            }
                        }

                        // Set per ActivityTypeLogic below; only a true value with at least one
                        // room id adds the rule.
                        var addRule = false;

                        if (ruleDto != null)
                        {
                            // The rule is tied to the period built for its scenario group.
                            ruleDto.PeriodId = resultPeriod.PeriodId;
                            ruleDto.PeriodExternalId = resultPeriod.ExternalId;
                            ruleDto.GroupDeviceId = activtyRule.iDevId.Value;

                            // Device ids up to 100 are used as the activity type; above 100 the
                            // type is 0. iDevId 20 gives 20, iDevId 105 gives 0.
                            if (ruleDto.GroupDeviceId <= 100)
                            {
                                ruleDto.ActivityTypeLogic = ruleDto.GroupDeviceId;
                            }
                            else
                            {
                                ruleDto.ActivityTypeLogic = 0;
                            }

                            var activityTypeRoomIdList = new List<int>();

                            //Combined activity 
                            switch (ruleDto.ActivityTypeLogic)
                            {
                                // For iDevId 105 the room is 5, kept only if the panel data
                                // confirms a room 5 for activity type 0; otherwise the rule is
                                // dropped.
                                case NON_ADL_DV_TYPE_ID:
                                    var dvRoomId = activtyRule.iDevId.Value - 100;
                                    var activityDevRoomExists = _panelsDataManagerAdl.CheckIfRoomExistsForActivityType(result.PanelId, ruleDto.ActivityTypeLogic, dvRoomId);

                                    if (activityDevRoomExists)
                                    {
                                        activityTypeRoomIdList.Add(dvRoomId);
                                        addRule = true;
                                    }
                                    break;

                                // Bathroom rooms in device group 20 are read with
                                // iDevRoomId.Value; if none are found, the rule is dropped.
                                case COMBINED_ACTVT_BASE:
                                    var bathroomDevRoomIds = context.InstallationTbl.Where(o =>
                                    o.iCpId == result.PanelId &&
                                    o.iAssociatedDevGroup == COMBINED_ACTVT_BASE &&
                                    o.iActivityDevId == BATHROOM_TYPE // Checks is bathroom
                                    ).ToList().Select(o => o.iDevRoomId.Value).ToList();

                                    activityTypeRoomIdList.AddRange(bathroomDevRoomIds);

                                    addRule = activityTypeRoomIdList.Any();

                                    break;
                                // Rooms with the same activity device id are used; with none
                                // found, the activity type itself stands in as the single entry,
                                // so these rules are always kept.
                                default:
                                    var activityDevRoomIds = context.InstallationTbl.Where(o =>
                                    o.iCpId == result.PanelId &&
                                    o.iActivityDevId == ruleDto.ActivityTypeLogic // current acctivity type in rule( like : "sleeping")
                                    ).ToList().Select(o => o.iDevRoomId.Value).ToList();

                                    activityTypeRoomIdList.AddRange(activityDevRoomIds);

                                    if (!activityTypeRoomIdList.Any())
                                    {
                                        activityTypeRoomIdList.Add(ruleDto.ActivityTypeLogic);
                                    }
                                    addRule = true;
                                    break;
                            }

                            // Both checks must hold; in the branches above, addRule is true only
                            // when the list has an entry, except when the stored type is 0.
                            if (addRule && activityTypeRoomIdList.Any())
                            {
                                ruleDto.IsGroup = false;

                                // A low activity rule spanning several rooms becomes one group
                                // rule keyed on the activity type: type 3 with rooms 11 and 12
                                // gives one rule, IsGroup true, DevRoomId 3, GroupDeviceId 3.
                                if (activityTypeRoomIdList.Count > 1 && ruleDto is AdlAccountRulesAnalyticsRuleLowActivityDto)
                                {
                                    ruleDto.IsGroup = true;
                                    ruleDto.DevRoomId = ruleDto.ActivityTypeLogic;
                                    ruleDto.GroupDeviceId = ruleDto.ActivityTypeLogic;

                                    result.Rules.Add(ruleDto);
                                }
                                else
                                {
                                    ruleDto.IsGroup = false;
                                    // Every other case adds one clone per room, so a possible-fall
                                    // rule with rooms 11 and 12 becomes two rules with room ids 11
                                    // and 12; ruleDto itself is never added.
                                    foreach (var devDoomId in activityTypeRoomIdList)
                                    {
                                        var clon = ruleDto.Clone();
                                        clon.DevRoomId = devDoomId;
                                        clon.GroupDeviceId = devDoomId;
                                        result.Rules.Add(clon);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Periods and rules come back in the order of the grouped rows.
            return result;
        }

        /// <summary>
        /// Copies and creates a new Period object with the given configset id.
        /// This method should be used when the period's content has changed and a new period configset should be created.
        /// This method creates a brand new period object need to save it afterwards to the database.
        /// </summary>
        /// <param name="copyFrom">The period object for which we want to create a new period configset</param>
        /// <param name="ruleSetId">The new configset id we want to apply to the newly created period</param>
        /// <returns>The newly created period object</returns>
        private RuleAccountPeriods CreateRuleAccountPeriodWithNewRuleSetId(IAdlRulePeriod copyFrom, int ruleSetId, int cpId)
        {
            // Id is left unset, so the entity describes a new row under ruleSetId and cpId rather
            // than the copied period's row.
            return new RuleAccountPeriods()
            {
                Editable = copyFrom.Editable,
                Is24Hours = copyFrom.Is24Hours,
                EndTime = copyFrom.EndTime,
                StartTime = copyFrom.StartTime,
                Name = copyFrom.Name,
                SystemId = copyFrom.SystemId,
                RuleSetId = ruleSetId,
                PanelId = cpId,
                DefinitionType = (int)copyFrom.PeriodDefinitionType
            };
        }

        /// <summary>
        /// Copies and creates a new Rule object with the given configset id.
        /// Note: This method should be used when the rule content has changed and a new rule configset should be created.
        /// This method creates a brand new rule object need to save it afterwards to the database.
        /// </summary>
        /// <param name="copyFrom">The rule object for which we want to create a new rule configset</param>
        /// <param name="ruleSetId">The new configset id we want to apply to the newly created rule</param>
        /// <returns>The newly created rule object</returns>
        private RuleAccountRules CreateRuleAccountRuleWithNewRuleSetId(IAdlRuleBase copyFrom, int ruleSetId, int cpId)
        {
            // Only base fields are copied; SaveRules adds the period link and the values specific
            // to each rule interface afterwards.
            return new RuleAccountRules()
            {
                RuleType = (int)copyFrom.LogicalRuleType,
                Editable = copyFrom.Editable,
                Enabled = copyFrom.Enabled,
                Name = copyFrom.Name,
                SystemId = copyFrom.SystemId,
                RuleSetId = ruleSetId,
                PanelId = cpId,
                DefinitionType = (int)copyFrom.RuleDefinitionType
            };
        }

        /// <summary>
        /// Never updates rows in place: every call writes a complete new config set, switches the
        /// panel to it and returns its id, leaving older sets stored.
        /// </summary>
        public int SaveRules(IAdlAccountRules accountRules)
        {
            // A new id is taken on every call, even when both collections are null or empty; such
            // a call still switches the panel to an empty set.
            var configSet = _rulesConfigsetProvider.GetNewConfigSetId();

            // A panel id of 0 is resolved from the account identifier, as in GetRules.
            var cpId = accountRules.PanelId == 0
                ? (_panelsDataManagerAdl.GetPanelIdByAccountIdentifier(accountRules.AccountIdentifier)).Value
                : accountRules.PanelId;

            using (var context = new HC_DBEntities())
            {
                // Keeps the new period entities so rules can be linked to them by SystemId before
                // any of them has a database id.
                var rulePeriodsToSave = new List<RuleAccountPeriods>();

                if (accountRules.Periods != null)
                {
                    foreach (var period in accountRules.Periods)
                    {
                        var newRulePeriod = CreateRuleAccountPeriodWithNewRuleSetId(period, configSet, cpId);
                        rulePeriodsToSave.Add(newRulePeriod);
                        context.RuleAccountPeriods.Add(newRulePeriod);
                    }
                }

                if (accountRules.Rules != null)
                {
                    foreach (var rule in accountRules.Rules)
                    {
                        var newRule = CreateRuleAccountRuleWithNewRuleSetId(rule, configSet, cpId);

                        // The link is made through the navigation property so the foreign key is
                        // filled on SaveChanges; with no period of that SystemId the rule is saved
                        // without one, and with duplicates the first wins.
                        if (rule is IAdlRuleBaseWithPeriod adlRuleBaseWithPeriod && adlRuleBaseWithPeriod.PeriodId != null)
                        {
                            newRule.RuleAccountPeriod = rulePeriodsToSave.FirstOrDefault(p => p.SystemId == adlRuleBaseWithPeriod.PeriodId.SystemId);
                        }

                        if (rule is IAdlRuleWeekdays)
                            newRule.WeekDays = (int)((IAdlRuleWeekdays)rule).DaysOfWeek;

                        if (rule is IAdlRuleMaxDetections)
                            newRule.Detections = ((IAdlRuleMaxDetections)rule).NumOfDetectionsValue;

                        if (rule is IAdlRuleDuration)
                            newRule.Duration = ((IAdlRuleDuration)rule).DurationValue;

                        if (rule is IAdlRuleGroupDevice)
                        {
                            newRule.GroupDeviceId = ((IAdlRuleGroupDevice)rule).GroupDeviceId;
                            newRule.IsGroupDevice = ((IAdlRuleGroupDevice)rule).IsGroup;
                        }

                        if (rule is IAdlRuleGroupDeviceList)
                        {
                            // Written as a comma-separated string, the reverse of the Split in
                            // GetRules: [3, 7] becomes "3,7".
                            newRule.GroupDeviceList = ((IAdlRuleGroupDeviceList)rule).GroupDeviceList != null
                                ? string.Join(",", ((IAdlRuleGroupDeviceList)rule).GroupDeviceList)
                                : null;
                            // A rule that also implements IAdlRuleGroupDevice has its
                            // IsGroupDevice overwritten here, because this branch runs later.
                            newRule.IsGroupDevice = ((IAdlRuleGroupDeviceList)rule).IsGroup;
                        }

                        if (rule is IAdlRuleDelay)
                            newRule.Delay = ((IAdlRuleDelay)rule).DelayValue;

                        context.RuleAccountRules.Add(newRule);
                    }
                }

                // Marks the new set as the panel's active emergency config set on the same
                // context, so the switch and all new rows go out in the single SaveChanges below,
                // which EF Core runs in one transaction by default.
                SetPanelConfigSet(context, cpId, configSet, AdlRuleDefinitionTypeEnum.Emergency, _dateTimeProvider.Get(Infrastructure.Interfaces.Helpers.DateTimeProviderTypeEnum.Utc).Value);
                context.SaveChanges();
            }

            // The id now active for the panel, which a later GetRules call will read.
            return configSet;
        }

        /// <summary>
        /// A null row yields a panel info with only its defaults; otherwise the stored DeviceType
        /// is converted with PanelDeviceTypesExt.
        /// </summary>
        private IAdlAccountRulesPanelInfo GetRulesPanelInfo(CpTbl cpTblRow)
        {
            var result = IocManager.Instance.Resolve<IAdlAccountRulesPanelInfo>();
            if (cpTblRow != null)
                result.PanelDeviceType = PanelDeviceTypesExt.GetPanelDeviceTypeFromDbValue(cpTblRow.DeviceType);
            return result;
        }

        /// <summary>
        /// Delegates to the GetDefinitionType extension on int.
        /// </summary>
        private AdlRuleDefinitionTypeEnum GetDefinitionType(int definitionType)
        {
            return definitionType.GetDefinitionType();
        }
    }
}
