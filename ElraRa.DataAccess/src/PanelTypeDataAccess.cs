/*
 * Runs the uspPanelTypes command through the inherited DatabaseConnector and turns each row of the
 * returned table into a PanelType. When no rows come back, the result is an empty list.
 */
using System.Collections.Generic;
using System.Data;
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.DataAccess
{
    public class PanelTypeDataAccess : BaseDatabaseObject
    {
        public IList<PanelType> GetPanelTypes()
        {
            IList<PanelType> panelTypes = new List<PanelType>();

            DataTable panelTypeDataTable = this.DatabaseConnector.ExecuteDataTable("uspPanelTypes");

            foreach (DataRow row in panelTypeDataTable.Rows)
            {
                panelTypes.Add(PanelType.GetNotificationProfileFromDataRow(row));
            }

            return panelTypes;
        }
    }
}
