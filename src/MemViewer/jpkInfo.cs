/*
 * Small model holding JPKID and pamiecChr, as the record classes do, plus a typObiektu string.
 */
namespace MemViewer
{
    public class jpkInfo
    {
        public long JPKID { get; set; }
        public int pamiecChr { get; set; }
        public string typObiektu { get; set; }

    }

}
