/*
 * Supplies a new config set id on each call.
 */
namespace ElraRa.Infrastructure.Interfaces.Services;

public interface IRulesConfigsetProvider
{
    int GetNewConfigSetId();
}
