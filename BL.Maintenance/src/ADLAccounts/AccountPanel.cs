/*
 * Holds one account panel's identifiers and service settings as mutable properties, each read and
 * written straight through its own private field with no checks, so null, empty or zero values are
 * kept exactly as given.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using LORRITOR.Zeus.Core.Model.Enums;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Api;

namespace BL.Maintenance.ADLAccounts
{
    public class AccountPanel:IAccountPanel
    {

		/// <summary>
		/// Stays 0 until assigned, since nothing here sets it.
		/// </summary>
		private int _id;
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		private string _simNumber;
		public string SimNumber
		{
			get { return _simNumber; }
			set { _simNumber = value; }
		}

		private string _serialNumber;
		public string SerialNumber
		{
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}

		private PanelDeviceTypes _panelDeviceType;
		public PanelDeviceTypes PanelDeviceType
		{
			get { return _panelDeviceType; }
			set { _panelDeviceType = value; }
		}

		private string _serviceProviderSerialNumber;
		public string ServiceProviderSerialNumber
		{
			get { return _serviceProviderSerialNumber; }
			set { _serviceProviderSerialNumber = value; }
		}

		/// <summary>
		/// Despite its name, this holds a PanelServicePackages enum value rather than a numeric id.
		/// </summary>
		private PanelServicePackages _panelServicePackageId;
		public PanelServicePackages PanelServicePackageId
		{
			get { return _panelServicePackageId; }
			set { _panelServicePackageId = value; }
		}

		/// <summary>
		/// Kept as free text; nothing here parses or validates the zone.
		/// </summary>
		private string _timeZone;
		public string TimeZone
		{
			get { return _timeZone; }
			set { _timeZone = value; }
		}

		private string _dtmfCode;
		public string DtmfCode
		{
			get { return _dtmfCode; }
			set { _dtmfCode = value; }
		}

		/// <summary>
		/// Stays 0 until assigned.
		/// </summary>
		private int _panelObjectNumber;
		public int PanelObjectNumber
		{
			get { return _panelObjectNumber; }
			set { _panelObjectNumber = value; }
		}
	}
    
}
