using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A batch that carries a configuration file; the content is kept as the text stored for it.
    /// </summary>
    public class PanelBatchFileDataConfigurationFile : BasePanelBatchFileData, IPanelBatchFileDataConfigurationFile
    {
        private string _content;

        public BatchFileContentStatus BatchFileContentStatus { get; set; }

        public BatchFileContentStatus GetStatus() => BatchFileContentStatus;

        public string ContentAsString() => _content;

        public void LoadFromString(string content) => _content = content;
    }
}
