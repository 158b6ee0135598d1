/*
 * One member, Label, which is the default value 0.
 */
namespace ElraRa.Infrastructure.States
{
    public enum LabelType
    {
        Label
    }
}
