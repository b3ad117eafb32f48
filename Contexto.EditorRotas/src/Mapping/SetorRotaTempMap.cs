/*
 * Maps SetorRotaTemp to the ROTAS_TEMP table in the Firebird schema, with a database-generated key
 * and explicit column names. Each row has two required parents: a Setor through CodigoSetor and a
 * SetorTemp through CodigoSetorTemp. The entity therefore appears in both Setor.SetorRotaTemp and
 * SetorTemp.Rotas.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorRotaTempMap : EntityTypeConfiguration<SetorRotaTemp>
    {
        public SetorRotaTempMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Codigo is generated by the database on insert and read back by EF afterwards.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("ROTAS_TEMP", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.AgendamentoGeocode).HasColumnName("AGENDAMENTO_GEOCODE");
            this.Property(t => t.AguardandoProcessamento).HasColumnName("AGUARDANDO_PROCESSAMENTO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Apelido).HasColumnName("APELIDO");
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Estado).HasColumnName("ESTADO");
            this.Property(t => t.PacmanSeletivo).HasColumnName("PACMAN_SELETIVO");
            this.Property(t => t.ProcessandoGeocode).HasColumnName("PROCESSANDO_GEOCODE");
            // The column here is ULTIMOPONTO with no underscore, unlike ULTIMO_PONTO in
            // SETORES_ROTAS, so these column names cannot be copied between the two maps.
            this.Property(t => t.UltimoPonto).HasColumnName("ULTIMOPONTO");
            this.Property(t => t.CodigoRotaAtiva).HasColumnName("CODIGO_ROTA_ATIVA");
            this.Property(t => t.CodigoNovaRota).HasColumnName("CODIGO_NOVA_ROTA");
            this.Property(t => t.PacmansCriados).HasColumnName("PACMANS_CRIADOS");
            this.Property(t => t.CodigoSetorTemp).HasColumnName("CODIGO_SETOR_TEMP");

            // Relationships
            this.HasRequired(t => t.Setor)
                .WithMany(t => t.SetorRotaTemp)
                .HasForeignKey(d => d.CodigoSetor);
            // This second required relationship means an insert needs a valid CodigoSetorTemp as
            // well as a valid CodigoSetor, and neither foreign key can be null.
            this.HasRequired(x => x.SetorTemp)
                .WithMany(x => x.Rotas)
                .HasForeignKey(x => x.CodigoSetorTemp);

        }
    }
}
