namespace ShaderResources
{
	using System;
	using System.Reflection;

	/// <summary>
	/// Builds resource URIs for the shaders of this assembly.
	/// </summary> 
	static class ShaderUris
	{
		#region Properties

		private static String AssemblyName
		{
			get
			{
				// Computed lazily and cached; concurrent first calls may each compute it, but they
				// produce the same value.
				if (assemblyName == null)
				{
					// Assembly.ToString gives the full display name, such as "Name, Version=...,
					// Culture=..., PublicKeyToken=...", and the part before the first comma is the
					// simple name.
					assemblyName = typeof(ShaderUris).Assembly.ToString().Split(new Char[] {','})[0];
				}
				return assemblyName;
			}
		}
		private static String assemblyName;
		#endregion

		#region Shaders

		/// <summary>
		/// Returns a Uri for a shader in the form:
		/// pack://application:,,,/[assembly];component/Shaders/[filename]
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static Uri CreatePackUri(String filename)
		{
			return new Uri(String.Concat("pack://application:,,,/", @ShaderUris.AssemblyName, ";component/Shaders/", filename));
		}

		#endregion
	}
}
