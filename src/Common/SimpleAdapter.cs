using System.Xml.XPath;
using UnityEngine; 
 
namespace Common
{
	/// <summary>
	/// No access modifier, so the class is internal to its assembly.
	/// </summary>
	class SimpleAdapter:ContextSettings
	{
		/// <summary>
		/// Implicitly calls ContextSettings' parameterless constructor, which must exist.
		/// </summary>
		public SimpleAdapter() {}
	}
}
