/*
 * Declares a ContextSettings subclass whose only member is an empty public parameterless
 * constructor.
 */
using System.Xml.XPath;
using UnityEngine; 
 
namespace Common
{
	class SimpleAdapter:ContextSettings
	{
		public SimpleAdapter() {}
	}
}
