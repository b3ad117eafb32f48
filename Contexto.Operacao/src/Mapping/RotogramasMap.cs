/*
 * Maps Rotograma to the LINHAS_ROTOGRAMAS table in the Firebird schema. Each row belongs to
 * exactly one Linha through CODIGO_LINHA, and Linha.Rotogramas holds the other side. Speed limits,
 * stop and time-restriction flags, validity dates and the sequence range are plain columns.
 * CODIGO_ROTOGRAMA_ORIGEM is also a plain column with no navigation property.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class RotogramasMap : EntityTypeConfiguration<Rotograma>
    {
        public RotogramasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Identity means the database fills CODIGO on insert, and EF reads it back instead of
            // sending it.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // DESCRICAO must be non-null and at most 64 characters long. A 65-character
            // description exceeds the column.
            this.Property(t => t.Descricao)
                .IsRequired()
                .HasMaxLength(64);

            // PARADA_PERMITIDA, RESTRICAOHORARIO_POSSUI and APAGADO are each required fixed-length
            // columns of one character. Each flag must therefore hold exactly one non-null
            // character.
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

            // Table & Column Mappings
            this.ToTable("LINHAS_ROTOGRAMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoLinha also serves as the foreign key of the required Linha relationship
            // configured at the end of the constructor.
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.VelocidadeSemChuva).HasColumnName("VELOCIDADEMAXIMA_SEMCHUVA");
            this.Property(t => t.VelocidadeComChuva).HasColumnName("VELOCIDADEMAXIMA_COMCHUVA");
            this.Property(t => t.ParadaPermitida).HasColumnName("PARADA_PERMITIDA");
            this.Property(t => t.PossuiRestricaoHorario).HasColumnName("RESTRICAOHORARIO_POSSUI");
            // RestricaoDe and RestricaoAte are only mapped here. Nothing in this configuration
            // ties them to the PossuiRestricaoHorario flag.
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
