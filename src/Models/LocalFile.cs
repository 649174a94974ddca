/*
 * Plain holder of six string properties for one file, with no logic; even the sizes and conversion
 * fields are kept as text.
 */
namespace Common.Models
{
    public class LocalFile
    {
        public string FileName { get; set; }
        public string LocalPath { get; set; }
        public string OriginalSize { get; set; }
        public string ConvertedSize { get; set; }
        public string ConvertProcess { get; set; }
        public string ConvertStatus { get; set; }
    }
}
