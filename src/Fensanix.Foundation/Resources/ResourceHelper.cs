/*
 * Loads resources embedded in an assembly, either as text or as a GDI+ image, or checks whether
 * one exists. Both readers open the named stream, log a warning and throw if it is missing, and
 * otherwise read it to the end.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Fensanix.Foundation.Resources
{
	/// <summary>
	/// Reads manifest resources embedded in an assembly. The readers throw FensanixException when
	/// the name is not found; IsResourceExists returns false instead.
	/// </summary>
	public static class ResourceHelper
	{
		/// <summary>
		/// One logger for the ResourceHelper type, shared by every method.
		/// </summary>
		private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		public static string ReadResourceContentAsString(Assembly assembly, string resourceName)
		{
			Validate.IsNotNullOrEmpty(resourceName, "ResourceName");
			Validate.IsNotNull(assembly, "Assembly");
			ResourceHelper.s_log.DebugFormat("Getting resource with name '{0}' from assembly '{1}'", resourceName, assembly);
			using (Stream manifestResourceStream = assembly.GetManifestResourceStream(resourceName))
			{
				if (manifestResourceStream == null)
				{
					ResourceHelper.s_log.WarnFormat("The resource with name '{0}' from assembly '{1}' could not be found", resourceName, assembly);
					throw new FensanixException(FensanixErrors.ObjectIsNull(ResourceHelper.s_log, "StreamResource:" + resourceName));
				}
				string result;
				using (StreamReader streamReader = new StreamReader(manifestResourceStream))
				{
					// StreamReader reads UTF-8 unless a byte order mark says otherwise.
					result = streamReader.ReadToEnd();
				}
				return result;
			}
		}
		public static Image ReadResourceContentAsImage(Assembly assembly, string resourceName)
		{
			Validate.IsNotNull(assembly, "Assembly");
			Image result;
			using (Stream manifestResourceStream = assembly.GetManifestResourceStream(resourceName))
			{
				if (manifestResourceStream == null)
				{
					ResourceHelper.s_log.WarnFormat("The resource with name name '{0}' from assembly '{1}' could not be found", resourceName, assembly);
					throw new FensanixException(FensanixErrors.ObjectIsNull(ResourceHelper.s_log, "StreamResource"));
				}
				// Image.FromStream needs its stream to stay readable for the image's lifetime, so
				// the bytes go to memory that outlives the manifest stream.
				MemoryStream memoryStream = new MemoryStream();
				manifestResourceStream.CopyTo(memoryStream);
				// CopyTo leaves the position at the end, so it is rewound for FromStream to read
				// from the first byte.
				memoryStream.Position = 0;
				result = Image.FromStream(memoryStream);
			}
			return result;
		}
		public static bool IsResourceExists(Assembly assembly, string resourceName)
		{
			// GetManifestResourceStream returns null for an unknown name, which gives false.
			return assembly.GetManifestResourceStream(resourceName) != null;
		}
	}
}
