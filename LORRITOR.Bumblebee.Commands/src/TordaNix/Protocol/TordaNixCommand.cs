/*
 * Builds panel text as "*", the access code, the command code, the attributed arguments and an
 * optional "#" command id, then adds the header in front and "!" plus a CRC at the end. Subclasses
 * only declare CommandCode and attributed properties, which both ValidateArguments and
 * ToPanelMessage find by reflection. Both methods skip the header when it is null, but PanelId
 * needs Header to be set.
 */
using System.Linq;
using System.Text;
using LORRITOR.Bumblebee.Common;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

/// <summary>
/// Base for all TordaNix commands. It validates arguments and serialises them into the framed,
/// checksummed panel text.
/// </summary>
[Serializable]
public abstract class TordaNixCommand : Command
{
    /// <summary>
    /// 4 caractere 0-9
    /// </summary>
    [RegexValidator("^[0-9]{4}$")]
    public string AccessCode { get; protected set; }

    public override string CommandId { get; protected internal set; }

    public static string CommandHead
    {
        get
        {
            //Caracteres de inicio Comando o Respuesta, "*" antes del codigo de acceso
            return "*";
        }
    }

    public override int PanelId
    {
        get
        {
            // Reads through Header, so this getter throws NullReferenceException while no header
            // is assigned.
            return Header.PanelId;
        }
    }

    public TordaNixCommandHeader Header { get; set; }


    protected internal TordaNixCommand(string accessCode)
    {
        this.AccessCode = accessCode;
    }

    public void ValidateArguments()
    {
        if (Header != null)
            Header.ValidateArguments();
        // The header is checked first. After that, the first property whose validators do not all
        // pass ends the loop with an ArgumentException. GetProperties returns no fixed order, so
        // when several properties fail, the one named may vary.
        foreach (var arg in this.GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(PropertyValidator), true).Count() > 0))
        {
            if (arg.GetCustomAttributes(typeof(PropertyValidator), true).Cast<PropertyValidator>().Any(validator => !validator.Validate(arg.GetValue(this, null))))
            {
                throw new ArgumentException(string.Format("Argument {0} isn't within the correct range.", arg.Name));
            }
        }
    }

    public override string ToPanelMessage()
    {
        var sb = new StringBuilder();
        //*"CodigoAcceso":"codigo de 4 digitos" + CodigoComando
        sb.Append(CommandHead);
        sb.AppendFormat(AccessCode);
        sb.Append(CommandCode);

        // Arguments with a length are written in ascending Order, and all of them come before the
        // no-length arguments added next, whatever Order values those have.
        foreach (var arg in this.GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(BasicArgumentFormatter), true).Count() > 0).OrderBy(p => ((BasicArgumentFormatter)p.GetCustomAttributes(typeof(BasicArgumentFormatter), true)[0]).Order))
        {
            sb.Append(((BasicArgumentFormatter)arg.GetCustomAttributes(typeof(BasicArgumentFormatter), true)[0]).Convert(arg.GetValue(this, null)));

        }

        foreach (var arg in this.GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(BasicArgumentFormatterNoLength), true).Count() > 0).OrderBy(p => ((BasicArgumentFormatterNoLength)p.GetCustomAttributes(typeof(BasicArgumentFormatterNoLength), true)[0]).Order))
        {
            sb.Append(((BasicArgumentFormatterNoLength)arg.GetCustomAttributes(typeof(BasicArgumentFormatterNoLength), true)[0]).Convert(arg.GetValue(this, null)));

        }

        if (CommandId != null)
        {
            //Caracter separador # utilizado para incluir un codigo de servicio
            sb.AppendFormat("#{0}", CommandId);
        }

        // The header is inserted last so that it sees the final body length plus 5. For a body
        // such as *1234E610512#000, which has 16 characters, the header receives 21.
        if (Header != null)
            sb.Insert(0, Header.ToPanelMessage(sb.Length + 5));

        // The CRC is computed over the header, the body and a trailing "!", and is then appended
        // after that "!".
        sb.AppendFormat("!{0}", CRCLib.BuildCRC(string.Format("{0}!", sb)));
        return sb.ToString();
    }
}
