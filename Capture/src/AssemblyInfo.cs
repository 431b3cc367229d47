using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following set of attributes.
// Change these attribute values to modify the information associated with an assembly.
[assembly: AssemblyTitle("Macro-imager")]
[assembly: AssemblyDescription("Macro-imager provides a simple frontend to leica p4000 digital camera, that is based around microscope operator needs in the research environment.")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Example Labs")]
[assembly: AssemblyProduct("Example Labs Pix")]
[assembly: AssemblyCopyright("Copyright © Example Labs 2012")]
[assembly: AssemblyTrademark("Macro-imager")]
[assembly: AssemblyCulture("")]

// Allow code to have access to internal members of library
[assembly: InternalsVisibleToAttribute ("BaseSpace")]
[assembly: InternalsVisibleToAttribute ("Capture.Tests")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.  If you need to access a type in this assembly from
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("8ccfb03b-b45e-477a-a2a5-f1e9b510163e")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
// You can specify all the values or you can default the Build and Revision Numbers 
// by using the '*' as shown below:

[assembly: AssemblyVersion("2.0.2.2")]
[assembly: AssemblyFileVersion("2.0.2.2")]
