namespace NewEJViewer
{
    public static class NEJType
    {
        /// <summary>
        /// Event-type codes of the protected memory event report that are not event records;
        /// 14 asks for the fiscalisation report.
        /// </summary>
        public enum EventTypeInternal
        {
            FiscalReport = 14
        }
    }
}
