/*
 * Maps the ClienteTipo entity onto the CLIENTES_TIPOS table, giving column names for its key,
 * description, deletion flag, company code, two colour fields and icon. No lengths, required flags
 * or key generation option are set, so those fall back to conventions.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class ClientesTiposMap : EntityTypeConfiguration<ClienteTipo>
    {
        #region Metodos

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
            Property(t => t.CorPonto).HasColumnName("CORPONTO");
            Property(t => t.CorFonte).HasColumnName("CORFONTE");
            Property(t => t.Icone).HasColumnName("ICONE");
        }
        #endregion
    }
}
