/*
 * Maps ClienteArea to the CLIENTES_AREAS table in the Firebird schema. Codigo is the key, and each
 * property gets its upper-case column name.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ClientesAreasMap : EntityTypeConfiguration<ClienteArea>
    {
        public ClientesAreasMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("CLIENTES_AREAS", "Firebird");

            //Properts
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // These code columns are plain scalar values, with no navigation or foreign key
            // declared for them.
            Property(t => t.CodigoCliente).HasColumnName("CODIGOCLIENTE");
            Property(t => t.CodigoMacroSetor).HasColumnName("CODIGOMACROSETOR");
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
