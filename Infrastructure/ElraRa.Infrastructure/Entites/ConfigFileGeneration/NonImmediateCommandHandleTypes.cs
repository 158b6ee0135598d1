/*
 * The two handle types for a non-immediate command, Imuu and COM.
 */
namespace ElraRa.Infrastructure.Entites.ConfigFileGeneration;

public enum NonImmediateCommandHandleTypes
{
    Imuu,
    COM,
}
