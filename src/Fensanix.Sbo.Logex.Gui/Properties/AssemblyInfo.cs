using System.Runtime.CompilerServices;

// The add-on's route map form runs the same queries as GoogleMapsRoute (internal SboCommands).
[assembly: InternalsVisibleTo("Fensanix.Sbo.Logex.AddOn")]
