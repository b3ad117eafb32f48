// Stands in for the Entity Framework 6 provider for Firebird (EntityFramework.Firebird), which no
// registry serves: the provider manifest, mapping EDM types to Firebird 3 store types and back.
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace EntityFramework.Firebird
{
    public sealed class FbProviderManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>Strings longer than this (or without a length) are stored as BLOB SUB_TYPE TEXT.</summary>
        internal const int MaximoVarchar = 32765;

        public FbProviderManifest()
            : base(LerManifesto())
        {
        }

        private static XmlReader LerManifesto()
        {
            var fluxo = typeof(FbProviderManifest).Assembly.GetManifestResourceStream("EntityFramework.Firebird.FbProviderManifest.xml");
            return XmlReader.Create(fluxo);
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            string nome = storeType.EdmType.Name.ToLowerInvariant();
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (nome)
            {
                case "varchar":
                case "char":
                    int? tamanho = Faceta(storeType, DbProviderManifest.MaxLengthFacetName);
                    return tamanho.HasValue
                        ? TypeUsage.CreateStringTypeUsage(edm, true, nome == "char", tamanho.Value)
                        : TypeUsage.CreateStringTypeUsage(edm, true, nome == "char");
                case "clob":
                    return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "blob":
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "decimal":
                case "numeric":
                    return TypeUsage.CreateDecimalTypeUsage(edm,
                        (byte)(Faceta(storeType, DbProviderManifest.PrecisionFacetName) ?? 18),
                        (byte)(Faceta(storeType, DbProviderManifest.ScaleFacetName) ?? 2));
                case "timestamp":
                case "date":
                    return TypeUsage.CreateDateTimeTypeUsage(edm, null);
                case "time":
                    return TypeUsage.CreateTimeTypeUsage(edm, null);
                default:
                    if (!StoreTypeNameToEdmPrimitiveType.ContainsKey(nome))
                        throw new ProviderIncompatibleException("Tipo Firebird sem correspondência no EDM: " + nome);
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var primitivo = edmType.EdmType as PrimitiveType;
            if (primitivo == null)
                throw new ProviderIncompatibleException("Tipo sem correspondência no Firebird: " + edmType.EdmType.Name);

            switch (primitivo.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return Padrao("boolean");
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return Padrao("smallint");
                case PrimitiveTypeKind.Int32: return Padrao("int");
                case PrimitiveTypeKind.Int64: return Padrao("bigint");
                case PrimitiveTypeKind.Single: return Padrao("float");
                case PrimitiveTypeKind.Double: return Padrao("double");
                case PrimitiveTypeKind.DateTime: return Padrao("timestamp");
                case PrimitiveTypeKind.Time: return Padrao("time");
                case PrimitiveTypeKind.Guid: return Padrao("guid");
                case PrimitiveTypeKind.Binary: return TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType["blob"], false);
                case PrimitiveTypeKind.Decimal:
                    return TypeUsage.CreateDecimalTypeUsage(StoreTypeNameToStorePrimitiveType["decimal"],
                        (byte)(Faceta(edmType, DbProviderManifest.PrecisionFacetName) ?? 18),
                        (byte)(Faceta(edmType, DbProviderManifest.ScaleFacetName) ?? 2));
                case PrimitiveTypeKind.String:
                    int? tamanho = Faceta(edmType, DbProviderManifest.MaxLengthFacetName);
                    bool fixo = Faceta(edmType, DbProviderManifest.FixedLengthFacetName) == 1;
                    if (fixo)
                        return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["char"], true, true, tamanho ?? 1);
                    if (tamanho.HasValue && tamanho.Value <= MaximoVarchar)
                        return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["varchar"], true, false, tamanho.Value);
                    return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["clob"], true, false);
                default:
                    throw new NotSupportedException("Tipo sem correspondência no Firebird: " + primitivo.PrimitiveTypeKind);
            }
        }

        private TypeUsage Padrao(string nome)
        {
            return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[nome]);
        }

        /// <summary>Integer value of a facet (booleans as 0/1), or null when absent or unbounded.</summary>
        internal static int? Faceta(TypeUsage tipo, string nome)
        {
            Facet faceta;
            if (!tipo.Facets.TryGetValue(nome, false, out faceta) || faceta.Value == null || faceta.IsUnbounded)
                return null;
            if (faceta.Value is bool)
                return (bool)faceta.Value ? 1 : 0;
            return Convert.ToInt32(faceta.Value);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // This stub throws for every kind of information, unlike the real provider, which
            // returns its store schema definition and mapping.
            throw new ProviderIncompatibleException("O provedor Firebird não fornece " + informationType + ".");
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '\\';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            return argument.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }

        public override bool SupportsInExpression()
        {
            return true;
        }
    }
}
