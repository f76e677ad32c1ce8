namespace RalbeTia.Models
{
    public struct Filterlist
    {
        public string FileNameFilter;
        public string FileExtensionFilter;

    } // End Filterlist

} // End RalbeTia.Models
