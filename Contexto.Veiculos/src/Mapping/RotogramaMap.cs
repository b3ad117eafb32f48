using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps a route rule to LINHAS_ROTOGRAMAS. It holds the maximum speed with and without rain,
    /// whether stops are allowed, an optional time restriction, and a validity period.
    /// </summary>
    public class RotogramaMap: EntityTypeConfiguration<Rotograma>
    {
        public RotogramaMap()
        {
            // Codigo is not found by the key convention, so it is declared here.
            this.HasKey(t => t.Codigo);

            // Database generated config property: Codigo
            this
                .Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // The description is mandatory and capped at 64 characters.
            this.Property(t => t.Descricao)
                .IsRequired()
                .HasMaxLength(64);

            // Fixed one-character flags that must always be filled. The same pattern is used for
            // PossuiRestricaoHorario and Apagado.
            this.Property(t => t.ParadaPermitida)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.PossuiRestricaoHorario)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Several property names are shorter than their columns, for example
            // VelocidadeSemChuva maps to VELOCIDADEMAXIMA_SEMCHUVA. Renaming a property does not
            // change the column as long as this mapping stays.
            this.ToTable("LINHAS_ROTOGRAMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.VelocidadeSemChuva).HasColumnName("VELOCIDADEMAXIMA_SEMCHUVA");
            this.Property(t => t.VelocidadeComChuva).HasColumnName("VELOCIDADEMAXIMA_COMCHUVA");
            this.Property(t => t.ParadaPermitida).HasColumnName("PARADA_PERMITIDA");
            this.Property(t => t.PossuiRestricaoHorario).HasColumnName("RESTRICAOHORARIO_POSSUI");
            this.Property(t => t.RestricaoDe).HasColumnName("RESTRICAOHORARIO_DE");
            this.Property(t => t.RestricaoAte).HasColumnName("RESTRICAOHORARIO_ATE");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
			this.Property(t => t.VigenciaDe).HasColumnName("VIGENCIA_DE");
			this.Property(t => t.VigenciaAte).HasColumnName("VIGENCIA_ATE");
			this.Property(t => t.CodigoRotogramaOrigem).HasColumnName("CODIGO_ROTOGRAMA_ORIGEM");
            this.Property(t => t.SequenciaInicial).HasColumnName("SEQUENCIA_INICIAL");
            this.Property(t => t.SequenciaFinal).HasColumnName("SEQUENCIA_FINAL");

            // Relationships
            this.HasRequired(t => t.Linha)
                .WithMany(t => t.Rotogramas)
                .HasForeignKey(d => d.CodigoLinha);

        }
    }
}
