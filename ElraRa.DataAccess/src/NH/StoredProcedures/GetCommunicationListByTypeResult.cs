/*
 * Serializable row holding just two strings, a destination and a language key.
 */
using System;
using ElraRa.DataAccess.NH.Tables;
namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class GetCommunicationListByTypeResult : ResultWithIdBaseClass
	{
		public virtual string Destination
		{
			get;
			set;
		}
		public virtual string LanguageKey
		{
			get;
			set;
		}
	}
}
