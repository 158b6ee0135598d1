/*
 * Holds settings for a timer job that runs a stored procedure; initialization loads the base job
 * parameters first, then reads the procedure name from the "StoreProcName" entry.
 */
using BL.Maintenance.Timer.Jobs.Base;
using System.Collections.Generic;

namespace BL.Maintenance.Timer.Jobs.StoreProcJob
{
	public class TimerJobStoreProcParameters : TimerJobParameters, ElraRa.Infrastructure.Interfaces.Timer.StoreProcJob.ITimerJobStoreProcParameters
	{
		string storeProcName;
		public string StoreProcName
		{
			get => storeProcName;
			set => storeProcName = value; 
		}


		protected override void InitInternal(Dictionary<string, string> parameters)
		{
			// Base loading runs before the name is read, so inherited job settings are filled in
			// as well.
			base.InitInternal(parameters);
			StoreProcName = LoadSingleParameter<string>(parameters, "StoreProcName");
		}
	}
}
