/*
 * Maps the ClienteArea entity onto the CLIENTES_AREAS table, naming the columns for its key and
 * its four other properties.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class ClientesAreasMap : EntityTypeConfiguration<ClienteArea>
    {
        #region Metodos

        public ClientesAreasMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("CLIENTES_AREAS", "Firebird");
            // No generation option is given for Codigo here, so how its value is produced is left
            // to Entity Framework conventions.
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoCliente).HasColumnName("CODIGOCLIENTE");
            Property(t => t.CodigoMacroSetor).HasColumnName("CODIGOMACROSETOR");
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.Apagado).HasColumnName("APAGADO");
        }

        #endregion
    }
}
