/*
 * Carries one setting, SupportIControl, under the key "iControlEnabled" through all three hooks.
 * It is read from the JSON object, written out as a string DTO and restored from such a DTO. A
 * round trip therefore keeps the flag intact.
 */
using Newtonsoft.Json.Linq;
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Extenders;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages
{
	public class VendorServicePackageAdditionalFeaturesBralatra : VendorServicePackageAdditionalFeatures, IVendorServicePackageAdditionalFeaturesBralatra
	{
		public static string RegistrationNameBralatra = "AdditionalFeaturesBralatra";

		private bool _supportIControl;
		[Log(AttributeExclude = true)]
		public bool SupportIControl { get { return _supportIControl; } set { _supportIControl = value; } }

		[Log(AttributeExclude = true)]
		protected override void ParseInternal(JObject additionalFeatures)
		{
			SupportIControl = additionalFeatures.SafeParseElementValueFromElementToBool("iControlEnabled", false);
		}

		[Log(AttributeExclude = true)]
		protected override void FillAdditionalFeaturesParameterDtoCollection(VendorServicePackageAdditionalFeaturesParameterDtoCollection parameters)
		{
			// bool.ToString gives "True" or "False", and bool.Parse in LoadFromInternal accepts
			// both. For example, true is written as "True" and read back as true.
			parameters.Add(new VendorServicePackageAdditionalFeaturesParameterDto("iControlEnabled", SupportIControl.ToString()));
		}

		[Log(AttributeExclude = true)]
		protected override void LoadFromInternal(VendorServicePackageAdditionalFeaturesParameterDtoCollection additionalFeaturesParameterCollection)
		{
			// The collection must hold an entry whose key matches "iControlEnabled" exactly, since
			// Equals here is case-sensitive. Its value must be text that bool.Parse accepts, or
			// loading throws.
			SupportIControl = bool.Parse(additionalFeaturesParameterCollection.Find(o => o.Key.Equals("iControlEnabled")).Value);
		}
	}
}
