/*
 * A command argument type that is filled from its DTO through Init.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelCommandArgumentType
    {
        void Init(DTOPanelCommandArgumentType dto);
    }
}
