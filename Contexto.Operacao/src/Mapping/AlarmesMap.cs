/*
 * Maps Alarme to the ALARMES table in the "Firebird" schema. The caller must supply the key.
 * Alarme has two required one-character flags and an optional link to OperacaoTecnologia through
 * CodigoOperacoes.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class AlarmesMap : EntityTypeConfiguration<Alarme>
    {
        public AlarmesMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Descricao is limited to 250 characters and is not required, so it may be null.
            this.Property(t => t.Descricao)
                .HasMaxLength(250);

            this.Property(t => t.Modelo)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Apagado uses the same one-character, required, fixed-length shape as Modelo.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("ALARMES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Modelo).HasColumnName("MODELO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // CodigoTecnologia and CodigoEmpresa are plain columns. This class configures no
            // relationship for them.
            this.Property(t => t.CodigoTecnologia).HasColumnName("CODIGOTECNOLOGIA");
            // With HasOptional, CodigoOperacoes is a nullable foreign key. An Alarme whose
            // CodigoOperacoes is null has no OperacaoTecnologia.
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");

            // Relationships
            this.HasOptional(t => t.OperacaoTecnologia)
                .WithMany(t => t.Alarme)
                .HasForeignKey(d => d.CodigoOperacoes);

        }
    }
}
