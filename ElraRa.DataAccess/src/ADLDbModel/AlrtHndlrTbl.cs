/*
 * Row keyed by iAlrtHndlrId, holding an optional HndlrDt time and an sSessionLabel string.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class AlrtHndlrTbl
    {
        public int iAlrtHndlrId { get; set; }
        public DateTime? HndlrDt { get; set; }
        public string sSessionLabel { get; set; }
    }
}
