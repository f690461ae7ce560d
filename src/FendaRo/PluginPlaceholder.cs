using Intel.CFC.Plugin;

namespace FendaRo
{
    /// <summary>
    /// An empty class in the FendaRo namespace, distinct from the FendaRo plugin.
    /// </summary>
    public class PluginPlaceholder
    {
    }
}
