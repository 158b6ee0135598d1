using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A batch that carries an RSU file; the content is kept as the text stored for it.
    /// </summary>
    public class PanelBatchFileDataRsu : BasePanelBatchFileData, IPanelBatchFileDataRsu
    {
        private string _content;

        public RsuFileTypesEnum FileType { get; set; }

        public BatchFileContentStatus BatchFileContentStatus { get; set; }

        public BatchFileContentStatus GetStatus() => BatchFileContentStatus;

        public string ContentAsString() => _content;

        public void LoadFromString(string content) => _content = content;
    }
}
