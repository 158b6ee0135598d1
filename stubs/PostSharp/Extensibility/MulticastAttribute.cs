// Stands in for PostSharp (PostSharp.Extensibility): the multicast attribute base; nothing is woven.
namespace PostSharp.Extensibility
{
    public abstract class MulticastAttribute : Attribute
    {
        public bool AttributeExclude { get; set; }

        public int AttributePriority { get; set; }
    }
}
