/*
 * Panel summary. SetCmsPanelInfoFromPanelInfo copies only Id and SiteName from a PanelInfo and
 * leaves IsActive and XmlDataMap unchanged.
 */
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Panels
{
    public class CmsPanelInfo
    {
        public int Id { get; set; }
        public string SiteName { get; set; }
        public bool IsActive { get; set; }
        public string XmlDataMap { get; set; }

        public void SetCmsPanelInfoFromPanelInfo(PanelInfo panelInfo)
        {
            Id = panelInfo.Id;
            SiteName = panelInfo.SiteName;
        }
    }
}
