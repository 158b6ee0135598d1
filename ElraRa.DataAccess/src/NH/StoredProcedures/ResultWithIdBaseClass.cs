/*
 * Base for result rows: the constructor sets MyId to a new Guid's hash code, and GetHashCode
 * returns MyId.
 */
using System;
namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class ResultWithIdBaseClass
	{
		protected ResultWithIdBaseClass()
		{
			this.MyId = Guid.NewGuid().GetHashCode();
		}

		public virtual int MyId { get; set; }

		public override bool Equals(object obj)
		{
			return false;
		}
		public override int GetHashCode()
		{
			return this.MyId;
		}
	}
}
