/*
 * Persists and reads a snapshot per broker queue (message count, consumer count, timestamp) in
 * BrokerQueueValues rows matched by queue name. SaveQueuesData finds or creates one row per input
 * item, copies the values, hands the row to AddOrUpdate and commits the whole batch with a single
 * SaveChangesAsync. GetQueuesData loads the rows whose name is in the given list and maps each
 * through QueueDataDbToDto. Each method opens and disposes its own context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Interfaces.QueueMonitoring;

namespace ElraRa.DataAccess.QueueMonitoring
{
    public class QueueMonitorDataAccess : IQueueMonitorDataAccess
    {
        public async Task SaveQueuesData(List<QueueMonitoringQueueDataDto> queuesData)
        {
            await using var ctx = new HC_DBEntities();

            foreach (var queueDataDto in queuesData)
            {
                var queueDbData = ctx.BrokerQueueValues.FirstOrDefault(o => o.QueueName == queueDataDto.Name);
                if (queueDbData == null)
                {
                    // Unknown names get a new row with a fresh RowId; the value copy below is
                    // shared with rows that already exist.
                    queueDbData = new BrokerQueueValues() { RowId = System.Guid.NewGuid(), QueueName = queueDataDto.Name };
                }

                queueDbData.MessageCount = queueDataDto.MessageCount;
                queueDbData.Consumers = queueDataDto.Consumers;
                queueDbData.TimeStamp = queueDataDto.TimeStamp;

                ctx.BrokerQueueValues.AddOrUpdate(queueDbData);
            }

            await ctx.SaveChangesAsync();
        }

        public async Task<List<QueueMonitoringQueueDataDto>> GetQueuesData(List<string> queueNames)
        {
            var queueDtoList = new List<QueueMonitoringQueueDataDto>();

            await using var ctx = new HC_DBEntities();

            // Names with no stored row are simply missing from the result, and an empty name list
            // gives an empty result.
            var data = ctx.BrokerQueueValues.Where(o => queueNames.Contains(o.QueueName));

            foreach (var queueDataDbRow in data)
            {
                var queueDataDto = QueueDataDbToDto(queueDataDbRow);
                queueDtoList.Add(queueDataDto);
            }

            return queueDtoList;
        }

        /// <summary>
        /// Copies the four stored fields; RowId stays out of the DTO.
        /// </summary>
        private static QueueMonitoringQueueDataDto QueueDataDbToDto(BrokerQueueValues row)
        {
            return new QueueMonitoringQueueDataDto()
            {
                Name = row.QueueName,
                Consumers = row.Consumers,
                MessageCount = row.MessageCount,
                TimeStamp = row.TimeStamp
            };
        }
    }
}
