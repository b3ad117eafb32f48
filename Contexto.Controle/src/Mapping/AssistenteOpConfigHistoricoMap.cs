/*
 * Maps AssistenteOpConfigHistorico onto OP_ASSIST_CONFIG_HISTORICO with a database-generated key
 * and one column per property.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping
{
    public class AssistenteOpConfigHistoricoMap : EntityTypeConfiguration<AssistenteOpConfigHistorico>
    {
        public AssistenteOpConfigHistoricoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("OP_ASSIST_CONFIG_HISTORICO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            // CodigoOpAssistConfig holds the configuration's key as a plain value; this class sets
            // up no navigation or foreign key for it, so EF does not check that the configuration
            // exists.
            this.Property(t => t.CodigoOpAssistConfig).HasColumnName("CODIGO_OP_ASSIST_CONFIG");
            this.Property(t => t.Data).HasColumnName("DATA");
            this.Property(t => t.Alteracao).HasColumnName("ALTERACAO");
        }
    }
}
