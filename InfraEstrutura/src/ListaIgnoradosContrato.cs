/*
 * Json.NET contract resolver that writes camel-case property names and drops chosen properties.
 * Each constructor fills one of two sources: a dictionary that removes properties per type, keyed
 * by the type's short Name, or a flat list that removes properties from every type.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace InfraEstrutura
{
	public class ListaIgnoradosContrato : CamelCasePropertyNamesContractResolver

	{
		readonly Dictionary<string, List<string>> IgnoreList;
		readonly List<string> IgnoreObject;
		public ListaIgnoradosContrato(Dictionary<string, List<string>> ignoreList)
		{
			IgnoreList = ignoreList;
			// Types marked [Serializable] are then serialized by their members, like other types,
			// so the ignore lists still apply to them.
			IgnoreSerializableAttribute = true;
		}
		public ListaIgnoradosContrato(List<string> ignoreObject)
		{
			IgnoreObject = ignoreObject;
			IgnoreSerializableAttribute = true;
		}
		protected override IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization)
		{
			var properties = base.CreateProperties(type, memberSerialization).ToList();

			var typename = type.Name;

			if (IgnoreList != null && IgnoreList.Count > 0)
			{
				if (IgnoreList.ContainsKey(typename))
					properties.RemoveAll(x => IgnoreList[typename].Contains(x.PropertyName, System.StringComparer.CurrentCultureIgnoreCase));
			}

			if (IgnoreObject != null && IgnoreObject.Count > 0)
			{
				properties.RemoveAll(x => IgnoreObject.Contains(x.PropertyName, System.StringComparer.CurrentCultureIgnoreCase));
			}
			return properties;
		}
	}
}
