/*
 * The public Parse, ToAdditionalFeaturesParameterDtoCollection and LoadFrom methods each hand off
 * to a protected virtual hook. In this class every hook is empty, so a plain instance reads
 * nothing from JSON, produces an empty parameter collection and ignores loaded parameters.
 * Subclasses override the hooks to move their own settings between a JSON object, their properties
 * and key/value DTOs.
 */
using Newtonsoft.Json.Linq;
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages
{
	public class VendorServicePackageAdditionalFeatures : IVendorServicePackageAdditionalFeatures
	{
		public static string RegistrationNameDefault = "default";

		[Log(AttributeExclude = true)]
		public void Parse(JObject additionalFeatures)
		{
			ParseInternal(additionalFeatures);
		}

		[Log(AttributeExclude = true)]
		protected virtual void ParseInternal(JObject additionalFeatures)
		{
		}

		[Log(AttributeExclude = true)]
		public VendorServicePackageAdditionalFeaturesParameterDtoCollection ToAdditionalFeaturesParameterDtoCollection()
		{
			// A new collection is built on every call, so each caller gets its own. It stays empty
			// unless a subclass adds entries.
			VendorServicePackageAdditionalFeaturesParameterDtoCollection parameters = new VendorServicePackageAdditionalFeaturesParameterDtoCollection();
			FillAdditionalFeaturesParameterDtoCollection(parameters);

			return parameters;
		}

		[Log(AttributeExclude = true)]
		protected virtual void FillAdditionalFeaturesParameterDtoCollection(VendorServicePackageAdditionalFeaturesParameterDtoCollection parameters)
		{
		}

		[Log(AttributeExclude = true)]
		public void LoadFrom(VendorServicePackageAdditionalFeaturesParameterDtoCollection additionalFeaturesParameterCollection)
		{
			LoadFromInternal(additionalFeaturesParameterCollection);
		}

		[Log(AttributeExclude = true)]
		protected virtual void LoadFromInternal(VendorServicePackageAdditionalFeaturesParameterDtoCollection additionalFeaturesParameterCollection)
		{
		}
	}
}
