/*
 * Maps LinhaEntidade onto LINHAS_ENTIDADES in the Firebird schema, with two required one-character
 * flags, control-point columns and a required link to Linha. Rows are reachable from
 * Linha.LinhasEntidades through CodigoLinha. CodigoGrupoEntidade and CodigoRotograma are mapped
 * only as plain columns, with no navigation configured here.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class LinhasEntidadesMap : EntityTypeConfiguration<LinhaEntidade>
    {
        public LinhasEntidadesMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Apagado and PossuiPontoControle are both required fixed-length single-character
            // columns, so each must hold one character when the row is saved.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.PossuiPontoControle)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("LINHAS_ENTIDADES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            this.Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGOGRUPOENTIDADE");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Tipo).HasColumnName("TIPO");
            this.Property(t => t.PossuiPontoControle).HasColumnName("POSSUI_PONTO_CONTROLE");
            // The control-point properties map to columns shortened to PC_, e.g. PontoControleRaio
            // goes to PC_RAIO.
            this.Property(t => t.PontoControleLatitude).HasColumnName("PC_LATITUDE");
            this.Property(t => t.PontoControleLongitude).HasColumnName("PC_LONGITUDE");
            this.Property(t => t.PontoControleRaio).HasColumnName("PC_RAIO");
            this.Property(t => t.CodigoRotograma).HasColumnName("CODIGOROTOGRAMA");
            this.Property(t => t.VigenciaDe).HasColumnName("VIGENCIA_DE");
            this.Property(t => t.VigenciaAte).HasColumnName("VIGENCIA_ATE");
            // PossuiRegraSentido gets no required or fixed-length setting, unlike
            // PossuiPontoControle, so it follows the defaults for its property type.
            this.Property(t => t.PossuiRegraSentido).HasColumnName("POSSUI_REGRA_SENTIDO");

            // Relationships
            this.HasRequired(t => t.Linha)
                .WithMany(t => t.LinhasEntidades)
                .HasForeignKey(d => d.CodigoLinha);

        }
    }
}
