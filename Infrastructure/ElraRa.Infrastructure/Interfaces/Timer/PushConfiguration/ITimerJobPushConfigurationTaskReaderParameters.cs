/*
 * Parameters for the push configuration task reader: the panel bulk size, a process id held as a
 * string, and the panel service package it handles.
 */
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Timer.PushConfiguration
{
    public interface ITimerJobPushConfigurationTaskReaderParameters : ITimerJobParameters
    {
        int PanelsBulkSize { get; }

        string ProcessId { get; }

        PanelServicePackages PanelServicePackage { get; }
    }
}
