/*
 * Holds one job item's identifier, parent process number, creation time and optional finish time
 * as plain settable properties. ToString renders them as labelled lines, with times formatted by
 * the shared invariant-culture display helper.
 */
using System;
using System.Text; 
using ElraRa.Infrastructure.Interfaces.Panel;

namespace BL.Maintenance.ActivityProcess
{
    public class ActivityProcessJobItem : IActivityProcessJobItem
    {
        private string pn;
        public string Id 
        {
          get => pn;
          set => pn = value;
        }

        private int po;
        public int ActivityProcessId
        {
          get => po;
          set => po = value;
        }

        private DateTime? pp;
        public DateTime? FinishedTime
        {
          get => pp;
          set => pp = value;
        }

        private DateTime pq;
        public DateTime CreatedTime
        {
          get => pq;
          set => pq = value;
        }
  
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.AppendLine($"Id: {Id}");
          sb.AppendLine($"ActivityProcessId: {ActivityProcessId}");
          // An unset finish time prints the literal text NULL, so an unfinished item still shows
          // every label.
          sb.AppendLine($"FinishedTime: {(FinishedTime == null ? "NULL" : FinishedTime.Value.ToDisplayString())}");
          sb.AppendLine($"CreatedTime: {CreatedTime.ToDisplayString()}");
  
          // AppendLine ends each field with a newline, so the result ends with one too.
          var res = sb.ToString();
          return res;
        }
    }
}
