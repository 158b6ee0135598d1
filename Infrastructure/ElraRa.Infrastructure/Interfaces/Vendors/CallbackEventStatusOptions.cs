namespace ElraRa.Infrastructure.Interfaces.Vendors;

/// <summary>Twilio call-status callback events; the names come from the vendor setting's stored value.</summary>
public enum CallbackEventStatusOptions
{
}
