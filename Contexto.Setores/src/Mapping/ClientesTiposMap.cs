/*
 * Maps ClienteTipo to the CLIENTES_TIPOS table in the Firebird schema with Codigo as key. Key
 * generation is not set here, so EF's default convention for the key applies.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ClientesTiposMap : EntityTypeConfiguration<ClienteTipo>
    {
        public ClientesTiposMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("CLIENTES_TIPOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            // The colour and icon columns are mapped by name only, and their store types follow
            // the entity properties.
            Property(t => t.CorPonto).HasColumnName("CORPONTO");
            Property(t => t.CorFonte).HasColumnName("CORFONTE");
            Property(t => t.Icone).HasColumnName("ICONE");
        }
    }
}
