/*
 * Edits and queries the PanelCommunicationModuleTypes bit mask from raw ints: replace, OR in, mask
 * out and test bits.
 */
namespace ElraRa.Infrastructure.Enums
{
    public static class PanelCommunicationModuleTypesExtensions
    {
        /// <summary>
        /// Ignores the current mask and returns the int as the whole new mask; e.g. 5 gives Event
        /// and Cellular.
        /// </summary>
        public static PanelCommunicationModuleTypes SetFromInt(this PanelCommunicationModuleTypes modules, int value) => (PanelCommunicationModuleTypes)value;

        public static PanelCommunicationModuleTypes AddModuleDefinition(this PanelCommunicationModuleTypes modules, int module) => modules | (PanelCommunicationModuleTypes)module;

        public static PanelCommunicationModuleTypes RemoveModuleDefinition(this PanelCommunicationModuleTypes modules, int module) => modules & ~(PanelCommunicationModuleTypes)module;

        /// <summary>
        /// Zero is never defined, and every bit of the module must be set: module 12 is false
        /// against mask 4, true against 12.
        /// </summary>
        public static bool IsModuleDefined(this PanelCommunicationModuleTypes modules, int module) => module != 0 && ((int)modules & module) == module;

        public static bool IsModuleDefined(this PanelCommunicationModuleTypes modules, PanelCommunicationModuleTypes module) => modules.IsModuleDefined((int)module);

        /// <summary>
        /// Names each declared member present; e.g. mask 9 gives Event and Ethernet, and undeclared
        /// bits are dropped.
        /// </summary>
        public static string[] ToStringArray(this PanelCommunicationModuleTypes modules) =>
            Enum.GetValues<PanelCommunicationModuleTypes>().Where(o => modules.IsModuleDefined(o)).Select(o => o.ToString()).ToArray();
    }
}
