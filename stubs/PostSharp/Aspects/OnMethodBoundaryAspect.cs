// Stands in for PostSharp (PostSharp.Aspects): the method-boundary aspect base; nothing is woven.
using PostSharp.Extensibility;

namespace PostSharp.Aspects
{
    public abstract class OnMethodBoundaryAspect : MulticastAttribute
    {
    }
}
