// Stands in for PostSharp (PostSharp.Patterns.Diagnostics): the [OnMethodEntry] aspect; nothing is woven.
using PostSharp.Aspects;

namespace PostSharp.Patterns.Diagnostics
{
    public sealed class OnMethodEntryAttribute : OnMethodBoundaryAspect
    {
    }
}
