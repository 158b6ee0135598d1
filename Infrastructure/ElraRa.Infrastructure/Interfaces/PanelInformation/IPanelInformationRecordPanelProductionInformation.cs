/*
 * Production data a panel reports: serial number, Pcb and Bom, support indicators, radio
 * frequency, and production line, week and year. It also holds two hardware revision numbers that
 * are nullable and may be absent.
 */
using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public interface IPanelInformationRecordPanelProductionInformation
    {
        string SerialNumber { get; set; }
        int Pcb { get; set; }
        int Bom { get; set; }
        SupportIndicators SupportIndication { get; set; }
        int RadioFrequency { get; set; }
        int ProductionLine { get; set; }
        int ProductionWeek { get; set; }
        int ProductionYear { get; set; }
        int? HardwareA2DVersion { get; set; }
        int? HardwareDigitalRevision { get; set; }
    }
}
