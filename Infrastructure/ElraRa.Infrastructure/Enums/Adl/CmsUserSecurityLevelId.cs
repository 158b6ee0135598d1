/*
 * User security levels: Resident is 0, Caregiver is 1.
 */
namespace ElraRa.Infrastructure.Enums.Adl;

public enum CmsUserSecurityLevelId
{
    Resident,
    Caregiver,
}
