/*
 * Provides a designer description attribute whose stored text is a resource id, resolved on the
 * first read of Description. opt_Replace looks for an assembly whose full name contains
 * ".ChartFX.Lite": the executing assembly if it matches, otherwise the first loaded match. It
 * reads the id from that assembly's Properties.Resources and stores either the text or an error
 * message as the description.
 */
using System.Resources;
using System.Reflection;

namespace SysaVo.ChartFX.Lite.Design
{
  /// <summary>
  /// The DescriptionAttribute marks a property, event, or extender with a
  /// description. Visual designers can display this description when referencing the member
  /// </summary>	
  [System.AttributeUsage(System.AttributeTargets.All)]
  public class EldevexDescriptionAttribute : System.ComponentModel.DescriptionAttribute
  {
    /// <summary>
    /// Set after the first lookup, whether it succeeded or failed, so later reads skip opt_Replace.
    /// </summary>
    private bool replaced = false;

    /// <summary>
    /// Gets the description stored in this attribute.
    /// </summary>
    public override string Description 
    {
      get 
      {
        if (!this.replaced)
          this.opt_Replace();
        return base.Description;
      }
    }


    /// <summary>
    /// Replaces description string id by its actual value
    /// </summary>
    private void opt_Replace()
    {
      string id = base.Description;
      string value = "EldevexDescriptionAttribute, id not found: \"" + id + "\"";
      const string errorPrefix = "EldevexDescriptionAttribute: ";
      try
      {
        const string neededPathAssemblyNamePart = ".ChartFX.Lite";
        Assembly assemblyWithResources = null;

        assemblyWithResources = Assembly.GetExecutingAssembly();
        // Loaded assemblies are scanned only when the executing assembly's name lacks the marker,
        // and the first match wins.
        if (assemblyWithResources.FullName.IndexOf(neededPathAssemblyNamePart) < 0)
        {
          Assembly[] loadedAssemblies = System.AppDomain.CurrentDomain.GetAssemblies();

          assemblyWithResources = null;
          for (int i = 0; i < loadedAssemblies.Length; i++)
          {
            string assemblyName = loadedAssemblies[i].FullName;
            if (assemblyName.IndexOf(neededPathAssemblyNamePart) >= 0)
            {
              assemblyWithResources = loadedAssemblies[i];
              break;
            }
          }
        }
        if (assemblyWithResources == null)
        {
          value = errorPrefix + "resouce assembly not found";
        }
        else
        {
          // The resource base name is the assembly's simple name followed by
          // .Properties.Resources.
          string resourceFileName = assemblyWithResources.GetName().Name + ".Properties.Resources";
          ResourceManager resourceManager = new ResourceManager(resourceFileName, assemblyWithResources);

          value = resourceManager.GetString(id);
          if (value == null)
          {
            value = errorPrefix + "id \"" + id + "\" not found in resources";
          }
        }
      }
      catch (System.Exception exception)
      {
        // Any failure writes the raw id to the trace and replaces the description with the
        // exception message.
        System.Diagnostics.Trace.WriteLine(base.Description);
        base.DescriptionValue = errorPrefix + exception.Message;
        this.replaced = true;
        return;
      }
      base.DescriptionValue = value;
      this.replaced = true;
    }
  }
}
