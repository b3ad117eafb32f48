/*
 * Configures how Entity Framework stores DemandaApontamentoFoto rows in the
 * DEMANDAS_APONTAMENTOS_FOTOS table of the Firebird schema. The constructor sets Codigo as a key
 * the database generates and gives each property its upper-case column name. It also links every
 * photo to exactly one ApontamentoDemanda through CODIGO_APONTAMENTO_DEMANDA.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.DemandaTarefa.Mapping
{
    public class DemandasApontamentosFotosMap : EntityTypeConfiguration<DemandaApontamentoFoto>
    {
        public DemandasApontamentosFotosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("DEMANDAS_APONTAMENTOS_FOTOS", "Firebird");

            // Autoincremento
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Because Codigo is marked Identity above, an insert leaves CODIGO to the database and
            // the generated value is read back into Codigo after SaveChanges.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Data).HasColumnName("DATA");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Endereco).HasColumnName("ENDERECO");
            this.Property(t => t.CodigoTipoServico).HasColumnName("CODIGO_TIPO_SERVICO");
            this.Property(t => t.CodigoSubTipoServico).HasColumnName("CODIGO_SUB_TIPO_SERVICO");
            // This column is the foreign key of the required relationship below. Each photo must
            // hold the code of an existing entry, and that entry's FotoDemandas collection holds
            // every photo that shares the code.
            this.Property(t => t.CodigoApontamentoDemanda).HasColumnName("CODIGO_APONTAMENTO_DEMANDA");
            this.Property(t => t.Url).HasColumnName("URL");
            this.Property(t => t.EnderecoProspectado).HasColumnName("ENDERECO_PROSPECTADO");
            this.Property(t => t.Relatorio).HasColumnName("RELATORIO");

            // Relationships
            this.HasRequired(t => t.ApontamentoDemanda)
                .WithMany(t => t.FotoDemandas)
                .HasForeignKey(d => d.CodigoApontamentoDemanda);
        }
    }
}
