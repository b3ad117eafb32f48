// Stands in for the Entity Framework 6 provider for Firebird (EntityFramework.Firebird), which no
// registry serves: the provider services that EF finds under the invariant name
// FirebirdSql.Data.FirebirdClient and that turn command trees into FbCommands.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;

namespace EntityFramework.Firebird
{
    public sealed class FbProviderServices : DbProviderServices
    {
        public const string ProviderInvariantName = "FirebirdSql.Data.FirebirdClient";

        public static readonly FbProviderServices Instance = new FbProviderServices();

        private static readonly FbProviderManifest Manifesto = new FbProviderManifest();

        private FbProviderServices()
        {
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var parametros = new List<FbParameter>();
            var comando = new FbCommand();

            if (commandTree is DbQueryCommandTree)
                comando.CommandText = FbSqlGenerator.GerarConsulta((DbQueryCommandTree)commandTree);
            else if (commandTree is DbInsertCommandTree)
                comando.CommandText = FbDmlGenerator.GerarInsercao((DbInsertCommandTree)commandTree, parametros);
            else if (commandTree is DbUpdateCommandTree)
                comando.CommandText = FbDmlGenerator.GerarAtualizacao((DbUpdateCommandTree)commandTree, parametros);
            else if (commandTree is DbDeleteCommandTree)
                comando.CommandText = FbDmlGenerator.GerarExclusao((DbDeleteCommandTree)commandTree, parametros);
            else
                throw new NotSupportedException("Árvore de comando não suportada pelo provedor Firebird: " + commandTree.GetType().Name);

            foreach (var parametro in commandTree.Parameters)
                parametros.Add(CriarParametro(parametro.Key, parametro.Value, null));

            foreach (var parametro in parametros)
                comando.Parameters.Add(parametro);

            return CreateCommandDefinition(comando);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            bool abrir = connection.State != ConnectionState.Open;
            if (abrir)
                connection.Open();
            try
            {
                var versao = Regex.Match(connection.ServerVersion ?? string.Empty, @"V(\d+)\.");
                if (!versao.Success)
                    throw new NotSupportedException("Versão do servidor Firebird não reconhecida: " + connection.ServerVersion);
                return versao.Groups[1].Value;
            }
            finally
            {
                if (abrir)
                    connection.Close();
            }
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            int versao;
            if (!int.TryParse(manifestToken, out versao) || versao < 3)
                throw new NotSupportedException("O provedor requer Firebird 3 ou mais novo; token: " + manifestToken);
            return Manifesto;
        }

        /// <summary>
        /// A parameter typed after the EDM or store type; store type names pick BLOB text, CHAR and
        /// DATE where the primitive kind alone can't tell.
        /// </summary>
        internal static FbParameter CriarParametro(string nome, TypeUsage tipo, object valor)
        {
            var parametro = new FbParameter { ParameterName = nome, Value = valor ?? DBNull.Value };
            var primitivo = tipo.EdmType as PrimitiveType;
            if (primitivo == null)
                return parametro;

            switch (tipo.EdmType.Name.ToLowerInvariant())
            {
                case "clob": parametro.FbDbType = FbDbType.Text; return parametro;
                case "char": parametro.FbDbType = FbDbType.Char; return parametro;
                case "date": parametro.FbDbType = FbDbType.Date; return parametro;
            }

            switch (primitivo.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String: parametro.FbDbType = FbDbType.VarChar; break;
                case PrimitiveTypeKind.Boolean: parametro.FbDbType = FbDbType.Boolean; break;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: parametro.FbDbType = FbDbType.SmallInt; break;
                case PrimitiveTypeKind.Int32: parametro.FbDbType = FbDbType.Integer; break;
                case PrimitiveTypeKind.Int64: parametro.FbDbType = FbDbType.BigInt; break;
                case PrimitiveTypeKind.Single: parametro.FbDbType = FbDbType.Float; break;
                case PrimitiveTypeKind.Double: parametro.FbDbType = FbDbType.Double; break;
                case PrimitiveTypeKind.Decimal: parametro.FbDbType = FbDbType.Decimal; break;
                case PrimitiveTypeKind.DateTime: parametro.FbDbType = FbDbType.TimeStamp; break;
                case PrimitiveTypeKind.Time: parametro.FbDbType = FbDbType.Time; break;
                case PrimitiveTypeKind.Guid: parametro.FbDbType = FbDbType.Guid; break;
                case PrimitiveTypeKind.Binary: parametro.FbDbType = FbDbType.Binary; break;
            }
            return parametro;
        }
    }
}
