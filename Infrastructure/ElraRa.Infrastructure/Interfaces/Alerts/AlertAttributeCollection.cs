/*
 * Keeps alert attributes in a list in insertion order and enumerates them in that order. Adding an
 * attribute whose Key is already present replaces that entry rather than adding a second one.
 */
using System.Collections;

namespace ElraRa.Infrastructure.Interfaces.Alerts
{
    /// <summary>
    /// An alert's attributes, at most one per key.
    /// </summary>
    public class AlertAttributeCollection : IAlertAttributeCollection
    {
        private readonly List<INotificationParameter> _attributes = new List<INotificationParameter>();

        public void AddOrUpdateAttribute(INotificationParameter attribute)
        {
            // The search is linear, so each add costs O(n). A match keeps its original position. A
            // null attribute throws when attribute.Key is read.
            var index = _attributes.FindIndex(o => o.Key == attribute.Key);
            if (index < 0)
            {
                _attributes.Add(attribute);
            }
            else
            {
                _attributes[index] = attribute;
            }
        }

        public IEnumerator<INotificationParameter> GetEnumerator() => _attributes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
