/*
 * Reads vendor configuration policies from ConfigurationEntityTree rows and turns them into policy
 * objects resolved from IocManager. The user-limit and rules methods start from the vendor's
 * service packages. They collect the distinct policy ids those packages reference and load each
 * referenced policy row once. Each built policy is then cloned for every package that points at
 * it. The password policy is found by the name held in the vendor settings, and password history
 * pairs that policy with the user's stored password rows. Each public method opens and disposes
 * its own HC_DBEntities context, and the instance holds no other state than its two injected
 * data-access objects and the logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.Infra;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.ServicePackages;

namespace ElraRa.DataAccess
{
	public class ConfigurationPoliciesDataAccess 
		: IConfigurationPoliciesDataAccess
	{
		#region Private Members
		private readonly IServicePackageDataAccess _servicePackageDataAccess;
		private readonly IVendorsDal _vendorsDal;

		/// <summary>
		/// The logger is tagged with its logical unit and is written to only when a rule-policy
		/// parameter cannot be matched in GetRulesPolicyForVendor.
		/// </summary>
		private readonly Logger _logger = new Logger(
			typeof(ConfigurationPoliciesDataAccess),
			ElraRaLogicalUnit.ConfigurationPoliciesDataAccess);

		#endregion Private Members

		#region C'Tor
		public ConfigurationPoliciesDataAccess(
			IServicePackageDataAccess servicePackageDataAccess, 
			IVendorsDal vendorsDal)
		{
			_servicePackageDataAccess = servicePackageDataAccess;
			_vendorsDal = vendorsDal;
		}
		#endregion C'Tor

		#region Public Methods
		#region IConfigurationPoliciesDataAccess Members

		/// <summary>
		/// Gets the users policies for vendor.
		/// </summary>
		/// <param name="vendorId">The vendor id.</param>
		/// <returns></returns>
		public List<IVendorConfigurationUsersLimitation> GetUserPoliciesForVendor(int vendorId)
		{
			// every vendor gets the policies of its packages
			// resolve each package the policies and for each package group the policies
			List<IVendorConfigurationUsersLimitation> resultList = new List<IVendorConfigurationUsersLimitation>();

			// This maps package code to user policy id and throws if two packages share a code.
			// For example, packages A→P1, B→P1 and C→P2 give the id set {P1, P2} below.
			var policyIdsForPackagesDtct = _servicePackageDataAccess.GetPackages(vendorId).ToDictionary(o => o.PackageCode, o => o.DefaultSettings.UserPolicyId);
			// Distinct means a policy shared by several packages is queried and built only once.
			var policyIdsToGet = policyIdsForPackagesDtct.Values.Distinct();

			using (var context = new HC_DBEntities())
			{
				// get all user policies of the packages
				var policies = context.ConfigurationEntityTree.Where(x => x.EntityTypeId == (int) BrokerConfigurationEntityTypes.UserPolicy &&
					policyIdsToGet.Contains(x.ServiceId));
				// Materialising into a dictionary keyed by ServiceId runs the query and throws if
				// two UserPolicy rows have the same ServiceId.
				var policiesList = policies.ToDictionary(tree => tree.ServiceId, tree => tree);
				foreach (var policyDef in policiesList)
				{
					// for each package create a "policy" and add it to the vendor
					var vendorConfigurationCareGiverTypeLimitation = IocManager.Instance.Resolve<IVendorConfigurationUsersLimitation>();

					var primaryCareGiverLimitation =
						IocManager.Instance.Resolve<IVendorConfigurationUsersLimitationItem>();
					primaryCareGiverLimitation.CareGiverType = CareGiverType.Primary;
					// Both caregiver limits are required: First throws if the parameter row is
					// missing, and int.Parse throws on non-numeric text, which aborts the whole
					// call.
					primaryCareGiverLimitation.MaxValue = int.Parse(policyDef.Value.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.MasterCaregiver).Value);
					vendorConfigurationCareGiverTypeLimitation.UserLimitation.Add(primaryCareGiverLimitation);


					var secondaryCareGiverLimitation =
						IocManager.Instance.Resolve<IVendorConfigurationUsersLimitationItem>();
					secondaryCareGiverLimitation.CareGiverType = CareGiverType.Secondary;
					secondaryCareGiverLimitation.MaxValue = int.Parse(policyDef.Value.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.StandardCaregiver).Value);
					vendorConfigurationCareGiverTypeLimitation.UserLimitation.Add(secondaryCareGiverLimitation);


					// This fans the built policy out to every package that referenced it. In the
					// example, P1 yields clones for A and B and P2 one for C, while a package
					// whose policy id has no row gets no entry.
					foreach (var package in policyIdsForPackagesDtct.Where(o => o.Value == policyDef.Key))
					{
						// Cloning gives each package its own instance, so setting
						// ServicePackageCode does not overwrite the code on entries already added
						// for other packages.
						var clone = vendorConfigurationCareGiverTypeLimitation.Clone();
						clone.ServicePackageCode = package.Key;
						resultList.Add(clone);
					}
				}
			}
			// The list holds one entry per package whose policy row was found, and it is empty
			// when the vendor has no packages.
			return resultList;
		}

		/// <summary>
		/// Gets the automatic rules policies for vendor.
		/// </summary>
		/// <param name="vendorId">The vendor id.</param>
		/// <param name="servicePackageFilter">List of the package code to filter the results by</param>
		/// <returns></returns>
		public IAdlRulesPolicyForVendor GetRulesPolicyForVendor(int vendorId, List<string> servicePackageFilter = null)
		{
			// default behavior is no filter
			if (servicePackageFilter == null)
			{
				// An empty filter means every package is kept, because the Where below accepts all
				// packages when the filter has no items.
				servicePackageFilter = new List<string>();
			}

			// create the results container
			var adlRulesPolicyForVendor = IocManager.Instance.Resolve<IAdlRulesPolicyForVendor>();
			adlRulesPolicyForVendor.VendorId = vendorId;

			// Codes in the filter that the vendor does not own simply match nothing, so the result
			// has fewer policies rather than an error.
			var policyIdsForPackagesDict =
				_servicePackageDataAccess.GetPackages(vendorId)
							.Where(o => !servicePackageFilter.Any() || servicePackageFilter.Contains(o.PackageCode))
							.ToDictionary(o => o.PackageCode, o => o.DefaultSettings.RulesPolicyId);
			var policyIdsToGet = policyIdsForPackagesDict.Values.Distinct();

			using (var context = new HC_DBEntities())
			{
				// Get RulesPolicy
				var rulesPolicies = context.ConfigurationEntityTree.Where(x =>
																		   x.EntityTypeId ==
																		   (int)BrokerConfigurationEntityTypes.RulePolicy &&
																		   policyIdsToGet.Contains(x.ServiceId));
				// Only top-level RulePolicy rows, those with no ParentEntityId, are built below,
				// and child rows of that type are skipped.
				var policiesList = rulesPolicies.ToList();

				// go over all policies (should only have one though)
				foreach (var entityTreeRulePolicy in policiesList.Where(o => o.EntityTypeId == (int)BrokerConfigurationEntityTypes.RulePolicy &&
																			 !o.ParentEntityId.HasValue))
				{
					// create the container
					IAdlRulesPolicy vendorRuleType = IocManager.Instance.Resolve<IAdlRulesPolicy>();

					// set the number of generations
					vendorRuleType.Global.MaxNumberOfRules = int.Parse(entityTreeRulePolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.MaximumNumberOfRules).Value);
					// The global maxima are mandatory, so a missing or non-numeric
					// MaximumNumberOfRules or MaximumNumberOfPeriods throws and no policy is
					// returned.
					vendorRuleType.Global.MaxNumberOfPeriods = int.Parse(entityTreeRulePolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.MaximumNumberOfPeriods).Value);

					// get max value per rule definition type
					var subrulePolicies = context.ConfigurationEntityTree.Where(o => o.ParentEntityId == entityTreeRulePolicy.Id &&
																					o.EntityTypeId == (int)BrokerConfigurationEntityTypes.RulePolicyDefinitionType);
					// ToList runs the child query while the context is still open, because the
					// rows' navigation properties are read inside the loop.
					foreach (var ruleTypeRow in subrulePolicies.ToList())
					{
						// The dictionary is rebuilt for each definition-type row, so a row only
						// adds its own Rule and Period maxima.
						var maxValuePerTypeDict = new Dictionary<AdlRuleDefinitionTypeEnum, int>();

						var maxValuePerTypeValue = 0;
						var typeRow = ruleTypeRow.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(
								o => o.ParameterId == (int)BrokerConfigurationParameterTypes.RuleValue);
						// A missing or non-numeric RuleValue is skipped without error, unlike the
						// mandatory RuleType read below.
						if (typeRow != null && int.TryParse(typeRow.Value, out maxValuePerTypeValue))
							maxValuePerTypeDict.Add(AdlRuleDefinitionTypeEnum.Rule, maxValuePerTypeValue);

						typeRow =
							ruleTypeRow.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(
								o => o.ParameterId == (int)BrokerConfigurationParameterTypes.PeriodValue);
						if (typeRow != null && int.TryParse(typeRow.Value, out maxValuePerTypeValue))
							maxValuePerTypeDict.Add(AdlRuleDefinitionTypeEnum.Period, maxValuePerTypeValue);

						// First throws if the row has no RuleType parameter.
						var parameterName = ruleTypeRow.ConfigurationGroups.ConfigurationGroupParameters.First(
													o => o.ParameterId == (int)BrokerConfigurationParameterTypes.RuleType).Value;

						// The RuleType text picks the target map. For example, a row with RuleType
						// "Rule", RuleValue "5" and PeriodValue "x" gives {Rule: 5}, which lands
						// in MaxValueRuleDefinitionType.
						switch (parameterName)
						{
							case "Rule":
								foreach (var kvpValue in maxValuePerTypeDict)
								{
									vendorRuleType.Global.MaxValueRuleDefinitionType.Add(kvpValue.Key, kvpValue.Value);
								}
								break;
							case "Period":
								foreach (var kvpValue in maxValuePerTypeDict)
								{
									vendorRuleType.Global.MaxValuePeriodDefinitionType.Add(kvpValue.Key, kvpValue.Value);
								}
								break;
							default:
								var logMessage = string.Format("VendorId: {0}; ServicePackageCode: {1}; Parameter {2} cannot be matched to definition type", vendorId, vendorRuleType.ServicePackageCode, parameterName);
								// Any other RuleType text is logged and the row adds nothing, but
								// processing of the remaining rows continues.
								_logger.ErrorWithoutException("GetRulesPolicyForVendor", logMessage, vendorId);
								break;
						}
					}

					// we have a list of all the RulePolicy Node IDs,
					// we now need to get all rule entityTypes associated with the rulePolicy
					// for each rulePolicy we will get all possible values and where they have values in them we can create a policy.
					// we will save it in the data structure.
					var rules = context.ConfigurationEntityTree.Where(o => o.ParentEntityId == entityTreeRulePolicy.Id &&
						o.EntityTypeId == (int) BrokerConfigurationEntityTypes.RulePolicyRuleType);

					// This is the fixed list of parameter ids probed on every RulePolicyRuleType
					// row.
					var possibleRuleParameterIds = GetPossibleRulePolicyParameterIds();
					foreach (var ruleTypeRow in rules.ToList())
					{
						foreach (var ruleParameterId in possibleRuleParameterIds)
						{
							// The helper returns null when the row lacks this parameter or its
							// value is not an integer, so only rule types with a numeric value
							// produce a limitation.
							var ruleValue = TryParseRuleTypeRowValue(ruleTypeRow, ruleParameterId);
							if (!ruleValue.HasValue)
								continue;

							// The match is by member name, not by numeric value: the parameter's
							// enum name must also be a member name of AdlRuleTypeEnum.
							if (!Enum.IsDefined(typeof(AdlRuleTypeEnum), ruleParameterId.ToString()))
							{
								var logMessage = string.Format("VendorId: {0}; ServicePackageCode: {1}; Parameter {2} cannot be matched to rule type", vendorId, vendorRuleType.ServicePackageCode, ruleParameterId.ToString());
								_logger.ErrorWithoutException("GetRulesPolicyForVendor", logMessage, vendorId);
								continue;
							}

							// This resolves the registration named after the interface's type name
							// and casts it, so a registration of another type would throw
							// InvalidCastException.
							var rulesLimitationType = (IAdlRulesLimitSpeciifcRuleQuantity)IocManager.Instance.Resolve<IAdlRulesLimitBase>(
								typeof(IAdlRulesLimitSpeciifcRuleQuantity).Name);
							// Enum.Parse uses the same name that IsDefined just checked, so it
							// cannot fail here.
							rulesLimitationType.RuleType = (AdlRuleTypeEnum)Enum.Parse(typeof(AdlRuleTypeEnum), ruleParameterId.ToString());
							rulesLimitationType.Value = ruleValue.Value;
							vendorRuleType.Rules.RulesLimitations.Add(rulesLimitationType);
						}
					}

					// for each package clone and add
					foreach (var package in policyIdsForPackagesDict.Where(o => o.Value == entityTreeRulePolicy.ServiceId))
					{
						// Packages that share one RulesPolicyId each get an identical copy that
						// differs only in ServicePackageCode.
						var clone = vendorRuleType.Clone();
						clone.ServicePackageCode = package.Key;
						adlRulesPolicyForVendor.AdlRulesPolicies.AddPolicy(clone);
					}
				}
			}
			// VendorId is set even when no rule policy matched, so callers get an empty container
			// rather than null.
			return adlRulesPolicyForVendor;
		}

		/// <summary>
		/// Gets the password policy for vendor.
		/// </summary>
		/// <param name="vendorId">The vendor id.</param>
		/// <returns></returns>
		public IPasswordPolicy GetPasswordPolicyForVendor(int vendorId)
		{
			// The policy is chosen only by the name stored in the vendor's settings.
			string policyName = GetPasswordPolicyNameForVendor(vendorId);

			// based only on the vendor's policy name, get password policy
			using (var context = new HC_DBEntities())
			{
				// First throws InvalidOperationException when no PasswordPolicy row has that name.
				var entityTreePasswordPolicy = context.ConfigurationEntityTree.Where(x =>
					x.EntityTypeId == (int)BrokerConfigurationEntityTypes.PasswordPolicy &&
					x.ServiceId == policyName).First();
				
				var basicPasswordPolicy = IocManager.Instance.Resolve<IPasswordPolicy>();
				// Name is taken from the policy's Name parameter, not from the ServiceId used to
				// find the row.
				basicPasswordPolicy.Name = entityTreePasswordPolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) IdPasswordPolicyFields.Name).Value;

				// Every field below is required: a missing parameter throws in First, and
				// non-numeric text throws in int.Parse.
				basicPasswordPolicy.PasswordMaximumLength = int.Parse(entityTreePasswordPolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) IdPasswordPolicyFields.MaximunLength).Value);
				basicPasswordPolicy.PasswordMinimumLength = int.Parse(entityTreePasswordPolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)IdPasswordPolicyFields.MinimumLength).Value);

				basicPasswordPolicy.PasswordExpirationDays = int.Parse(entityTreePasswordPolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)IdPasswordPolicyFields.ExpirationDays).Value);
				basicPasswordPolicy.AboutToExpireDays = int.Parse(entityTreePasswordPolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)IdPasswordPolicyFields.AboutToExpireDays).Value);
				// bool.Parse accepts only "true" or "false", ignoring case and surrounding
				// whitespace, so a value such as "1" throws.
				basicPasswordPolicy.IsHistoryActive = bool.Parse(entityTreePasswordPolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)IdPasswordPolicyFields.IsHistoryActive).Value);
				basicPasswordPolicy.NumOfGenerations = int.Parse(entityTreePasswordPolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)IdPasswordPolicyFields.NumOfGenerations).Value);
				basicPasswordPolicy.UserLockTimeInMinutes = int.Parse(entityTreePasswordPolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)IdPasswordPolicyFields.UserLockTimeInMinutes).Value);
				basicPasswordPolicy.MaximumFailedLogins = int.Parse(entityTreePasswordPolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)IdPasswordPolicyFields.MaximumFailedLogins).Value);

				basicPasswordPolicy.CharGroupsMinimum = int.Parse(entityTreePasswordPolicy.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)IdPasswordPolicyFields.CharGroupsMinimum).Value);

				// Returning inside the using still disposes the context, and all values have
				// already been copied into the policy object.
				return basicPasswordPolicy;
			}
		}

		/// <summary>
		/// Gets the user's password history.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <returns></returns>
		public IPasswordHistory GetPasswordHistory(IBaseAdlUser user)
		{
			var userPasswordHistory = IocManager.Instance.Resolve<IPasswordHistory>();
			userPasswordHistory.User = user;
			// This opens and disposes a separate context before the history query below, and any
			// exception it throws propagates.
			userPasswordHistory.PasswordPolicy = GetPasswordPolicyForVendor(user.VendorId);
			using (var context = new HC_DBEntities())
			{
				// get users password generation history
				var usersPasswordHistory = context.UserPasswordHistory.Where(o => o.CmsUserTbl.CmsUserId == user.UserId);

				foreach (var userPasswordData in usersPasswordHistory.ToList())
				{
					var userPasswordGeneration = IocManager.Instance.Resolve<IPasswordHistoryGeneration>();
					// UserName is copied from the passed user rather than read from the history
					// row.
					userPasswordGeneration.UserName = user.UserName;
					userPasswordGeneration.Password = userPasswordData.Password;
					userPasswordGeneration.UpdateTime = userPasswordData.UpdateTime;

					userPasswordHistory.PasswordGenerations.Add(userPasswordGeneration);
				}
			}

			// When the user has no stored passwords, the history is returned with no generations
			// but with the policy set.
			return userPasswordHistory;
		}

		#endregion IConfigurationPoliciesDataAccess Members

		#endregion Public Methods

		#region Private
		/// <summary>
		/// A new list is built on each call, and its order sets the order in which limitations are
		/// added for a row.
		/// </summary>
		private static List<BrokerConfigurationParameterTypes> GetPossibleRulePolicyParameterIds()
		{
			return new List<BrokerConfigurationParameterTypes> {
				BrokerConfigurationParameterTypes.Wandering,
				BrokerConfigurationParameterTypes.OutOfHome,
				BrokerConfigurationParameterTypes.UnexpectedEntryExit,
				BrokerConfigurationParameterTypes.DoorOpen,
				BrokerConfigurationParameterTypes.Presence,
				BrokerConfigurationParameterTypes.ExcessiveNumOfDetections,
				BrokerConfigurationParameterTypes.UnexpectedPresence,
				BrokerConfigurationParameterTypes.HighNumOfVisits,
				BrokerConfigurationParameterTypes.LongStay,
				BrokerConfigurationParameterTypes.ShortStay,
				BrokerConfigurationParameterTypes.ShortStayBedroom,
				BrokerConfigurationParameterTypes.LowNumOfVisits,
				BrokerConfigurationParameterTypes.LowNumOfDetections,
				BrokerConfigurationParameterTypes.NoActivityDetected,
				BrokerConfigurationParameterTypes.Absent,
				BrokerConfigurationParameterTypes.Inactivity,
				BrokerConfigurationParameterTypes.SustainedActivity
			};
		}

		/// <summary>
		/// Null here means the parameter is absent or not an integer, and the caller treats both
		/// cases as "no limit configured".
		/// </summary>
		private static int? TryParseRuleTypeRowValue(ElraRa.DataAccess.ADLDbModel.ConfigurationEntityTree ruleTypeRow,
			BrokerConfigurationParameterTypes parameterType)
		{
			var parameterToParse =
				ruleTypeRow.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(
					o => o.ParameterId == (int)parameterType);

			int ruleValue;
			if (parameterToParse != null && int.TryParse(parameterToParse.Value, out ruleValue))
				return ruleValue;

			return null;
		}

		private string GetPasswordPolicyNameForVendor(int vendorId)
		{
			var settings = _vendorsDal.GetVendorSettings(vendorId);
			// The vendor settings supply only the policy name, which GetPasswordPolicyForVendor
			// then matches against the ServiceId.
			return (settings.PasswordPolicy);
		}

		#endregion Private
	}
}
