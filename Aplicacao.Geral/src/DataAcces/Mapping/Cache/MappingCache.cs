using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DataAcces.Mapping.Cache
{
    /// <summary>
    /// Esta classe faz o mapeamento simples do modelo Source
    /// para o modelo destino. O mapeamento precisa ser sempre
    /// entre duas classes.
    /// +-------------+                                   +------------+
    /// | ToSave      |                                   | Customer   |
    /// +-------------+                                   +------------+
    /// | Nome        |                                   |  Nome      |
    /// | Cidade      | ---- mapeado com ----- MappingCache--> |  Cidade    |
    /// | UF          |                                   |            |
    /// +-------------+                                   +------------+
    /// Esses dois modelos não estão relacionados, apenas possuem alguns
    /// campos comuns. Com esta classe voce pode mapear os ajios do Source
    /// apenas para os campos correspondente do destino.
    /// 
    /// </summary>
    class MappingCache
    {
        /// <summary>
        /// Cria mapeamento entre as classes
        /// </summary>
        /// <param name="from"></param>
        /// <param name="dest"></param>
        private MappingCache(Type from, Type dest)
        {
            m_SourceType = from;
            m_DestType = dest;
            // Needs a public parameterless constructor; when there is none this is null and Build
            // throws.
            m_Constructor = m_DestType.GetConstructor(new Type[0]);
            m_SourceProps = new List<PropertyInfo>();
            m_DestProps = new List<PropertyInfo>();
            m_Names = new List<string>();

            PropertyInfo[] sourceFields = from.GetProperties();
            PropertyInfo[] destFields = dest.GetProperties();
            foreach (var sourceField in sourceFields)
            {
                // Names are compared without regard to case, but only when the property types are
                // exactly equal. For example, int and int? do not match.
                string sourceName = sourceField.Name.ToUpper();
                foreach (var destField in destFields)
                {
                    if (destField.Name.ToUpper() == sourceName)
                    {
                        if (sourceField.PropertyType.Equals(destField.PropertyType) && sourceField.CanRead && destField.CanWrite)
                        {
                            m_SourceProps.Add(sourceField);
                            m_DestProps.Add(destField);
                            m_Names.Add(destField.Name);
                            // Stops at the first matching destination property, so each source
                            // property maps to at most one destination property.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gerador de objeto a partir do source, mapeando os campos e preenchendo o output
        /// </summary>
        /// <param name="source">Source object</param>
        /// <param name="output">Output object {DestObject}</param>
        public void Build(object source, out object output, out string[] names)
        {
            // Always builds a new destination object; values are copied as references, so
            // reference-type properties are shared with the source.
            output = m_Constructor.Invoke(null);

            for (int i = 0; i < m_SourceProps.Count; i++)
            {
                var sourceProp = m_SourceProps[i];
                var destProp = m_DestProps[i];
                var value = sourceProp.GetValue(source, null);

                // Every paired property must have a getter on the source and a setter on the
                // destination, or the call throws.
                destProp.SetValue(output, value, null);
            }
            // names lists the destination property names in the order they were copied.
            names = m_Names.ToArray();
        }

        /// <summary>
        /// Gerador de objeto a partir do source, mapeando os campos e preenchendo o output
        /// </summary>
        /// <param name="source">Source object</param>
        /// <param name="output">Output object {DestObject}</param>
        public void Build(object source, out object output)
        {
            output = m_Constructor.Invoke(null);
            for (int i = 0; i < m_SourceProps.Count; i++)
            {
                var sourceProp = m_SourceProps[i];
                var destProp = m_DestProps[i];
                // Always true, because pairs are only formed when the types are equal.
                if (sourceProp.PropertyType.Equals(destProp.PropertyType))
                {
                    var value = sourceProp.GetValue(source, null);
                    destProp.SetValue(output, value, null);
                }
            }
        }

        /// <summary>
        /// Busca a as propriedades no cache
        /// </summary>
        /// <param name="source">Source object</param>
        /// <param name="dest">Destinantion object</param>
        public static MappingCache Get(Type source, Type dest)
        {
            Type SourceType = source;
            Type DestType = dest;
            // The cache key joins the full names of the two types with "$", so each source and
            // destination pair is built only once.
            string TypeName = SourceType.FullName + "$" + DestType.FullName;
            MappingCache item = null;
            // A plain Dictionary, so every access is made under a lock on it.
            lock (Cache)
            {
                if (!Cache.TryGetValue(TypeName, out item))
                {
                    item = new MappingCache(SourceType, DestType);
                    Cache[TypeName] = item;
                }
            }
            return item;
        }

        /// <summary>
        /// Armazena o cache dos mapeamendo das classes.
        /// </summary>
        private static Dictionary<string, MappingCache> Cache = new Dictionary<string, MappingCache>();
        private ConstructorInfo m_Constructor;
        private Type m_SourceType;
        private Type m_DestType;
        private List<PropertyInfo> m_SourceProps;
        private List<PropertyInfo> m_DestProps;
        private List<string> m_Names;
    }
}
