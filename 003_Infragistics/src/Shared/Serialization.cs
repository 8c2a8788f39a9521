// Filled by nothing here; UltraTrackBar.cs imports it.
namespace Infragistics.Shared.Serialization
{
}
