/*
 * Loads localized resource strings from the ResourceLocalizedValues table and converts each row
 * into a ResourceLocalizedValueDto. GetLocalizedResources narrows rows by language and entity
 * type, and optionally by vendor and key. GetLocalizedResourcesForEntityType returns every
 * language and vendor for one entity type. Both wrap any failure in a ResourceException that keeps
 * the original exception as its inner exception.
 */
#region

using System;
using System.Data.SqlClient;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Entites.Resources;
using ElraRa.Infrastructure.Enums.Resources;
using ElraRa.Infrastructure.Exceptions.Resources;
using ElraRa.Infrastructure.Interfaces.Resources;

#endregion

namespace ElraRa.DataAccess.ADL;

public class ResourceLocalizedDataAccess : IResourceLocalizedDataAccess
{
    #region Public  Methods

    /// <summary>
    ///     To fetch culture value by key from database
    /// </summary>
    /// <param name="languageId">Key to fetch specific value for that languageId</param>
    /// <param name="entityType">Key to fetch specific value for that EntityType</param>     
    /// <param name="key">Key to fetch specific resource key value</param> 
    /// <param name="vendorId">Key to fetch specific value for that Vendor, provide null if not required specific Vendor</param>
    /// <returns>list of utilized resource</returns>
    public ResourceLocalizedValueDtoCollection
        GetLocalizedResources(int languageId, ResourceLocalizedEntityTypesEnum entityType, string key = "",
            int? vendorId = null)
    {
        try
        {
            var resources = new ResourceLocalizedValueDtoCollection();
            using (var ctx = new HC_DBEntities())
            {
                // A null vendorId matches every vendor, and a null or empty key matches every key:
                // languageId 1 with no vendor and key "" returns all rows of that language and
                // entity type. The rows are read while the context is still open inside the using
                // block.
                foreach (var resource in
                         ctx.ResourceLocalizedValues.Where(
                             o => o.LanguageId == languageId &&
                                  o.EntityType == (int)entityType &&
                                  (vendorId == null || o.VendorId == vendorId)
                                  && (string.IsNullOrEmpty(key) || o.ResourceKey == key)))
                {
                    // EntityType is stored as an int and turned back by Enum.Parse of its decimal
                    // text; a number not defined in the enum still parses to that numeric value
                    // instead of failing.
                    var row = new ResourceLocalizedValueDto
                    {
                        VendorId = resource.VendorId,
                        LanguageId = resource.LanguageId,
                        EntityType = (ResourceLocalizedEntityTypesEnum)Enum.Parse(typeof(ResourceLocalizedEntityTypesEnum), resource.EntityType.ToString()),
                        Key = resource.ResourceKey,
                        Value = resource.LocalizedValue,
                        SecondaryKey = resource.SecondaryKey,
                        ServicePackageId = resource.ServicePackageId
                    };
                    resources.Add(row);
                }
            }

            return resources;
        }
        catch (Exception ex)
        {
            // Any failure, including one from the query or the parsing, is rethrown with the
            // message, inner exception and stack trace in its text.
            throw new ResourceException(
                $"Failed.Error {ex.Message}. InnerException{ex.InnerException}, StackTrace {ex.StackTrace}", ex);
        }
    }


    /// <summary>
    /// Unlike GetLocalizedResources, this returns rows for every language and vendor of the given
    /// entity type.
    /// </summary>
    public ResourceLocalizedValueDtoCollection
       GetLocalizedResourcesForEntityType(ResourceLocalizedEntityTypesEnum entityType)
    {
        try
        {
            var resources = new ResourceLocalizedValueDtoCollection();
            using (var ctx = new HC_DBEntities())
            {
                foreach (var resource in
                         ctx.ResourceLocalizedValues.Where(
                             o => o.EntityType == (int)entityType))
                {
                    var row = new ResourceLocalizedValueDto
                    {
                        VendorId = resource.VendorId,
                        LanguageId = resource.LanguageId,
                        EntityType = (ResourceLocalizedEntityTypesEnum)Enum.Parse(typeof(ResourceLocalizedEntityTypesEnum), resource.EntityType.ToString()),
                        Key = resource.ResourceKey,
                        Value = resource.LocalizedValue,
                        SecondaryKey = resource.SecondaryKey,
                        ServicePackageId = resource.ServicePackageId
                    };
                    resources.Add(row);
                }
            }

            return resources;
        }
        catch (Exception ex)
        {
            // Failures are wrapped the same way as in GetLocalizedResources.
            throw new ResourceException(
                $"Failed.Error {ex.Message}. InnerException{ex.InnerException}, StackTrace {ex.StackTrace}", ex);
        }
    }

    #endregion Public  Methods
}
