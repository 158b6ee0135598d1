// Stands in for PostSharp (PostSharp.Patterns.Diagnostics): the [Log] aspect; nothing is woven.
using PostSharp.Aspects;

namespace PostSharp.Patterns.Diagnostics
{
    public sealed class LogAttribute : OnMethodBoundaryAspect
    {
    }
}
