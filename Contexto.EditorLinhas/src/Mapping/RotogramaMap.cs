using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Each rotograma belongs to one Linha. It holds speed limits with and without rain, a stop
    /// permission, a time restriction and a validity range.
    /// </summary>
    public class RotogramaMap: EntityTypeConfiguration<Rotograma>
    {
        public RotogramaMap()
        {
            this.HasKey(t => t.Codigo);

            this
                .Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Required, at most 64 characters. A null or longer description fails validation on
            // SaveChanges.
            this.Property(t => t.Descricao)
                .IsRequired()
                .HasMaxLength(64);

            this.Property(t => t.ParadaPermitida)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Flag for the RestricaoDe/RestricaoAte window. This mapping does not tie the flag to
            // those two columns.
            this.Property(t => t.PossuiRestricaoHorario)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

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
			// VigenciaDe/VigenciaAte and SequenciaInicial/SequenciaFinal are plain columns, and no
			// start-before-end order is enforced here.
			this.Property(t => t.VigenciaDe).HasColumnName("VIGENCIA_DE");
			this.Property(t => t.VigenciaAte).HasColumnName("VIGENCIA_ATE");
			// CodigoRotogramaOrigem has no navigation, so EF does not check that it refers to an
			// existing row.
			this.Property(t => t.CodigoRotogramaOrigem).HasColumnName("CODIGO_ROTOGRAMA_ORIGEM");
            this.Property(t => t.SequenciaInicial).HasColumnName("SEQUENCIA_INICIAL");
            this.Property(t => t.SequenciaFinal).HasColumnName("SEQUENCIA_FINAL");

            // Required: CODIGO_LINHA must reference an existing Linha.
            this.HasRequired(t => t.Linha)
                .WithMany(t => t.Rotogramas)
                .HasForeignKey(d => d.CodigoLinha);
        }
    }
}
