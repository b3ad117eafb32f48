/*
 * Maps LinhaEntidade onto LINHAS_ENTIDADES in schema Firebird. It sets an identity key, two
 * required single-character flags, column names for the remaining properties, and a required link
 * to Linha through CodigoLinha, which places each row in that Linha's LinhasEntidades collection.
 */
using Contexto.CadastroFormas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.CadastroFormas.Mapping
{
    public class LinhaEntidadeMap : EntityTypeConfiguration<LinhaEntidade>
    {
        public LinhaEntidadeMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Apagado is stored as exactly one required character, so the model rejects null and
            // any flag encoding must fit in a single character.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // PossuiPontoControle uses the same one-character required layout as Apagado.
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
            // The property names spell out PontoControle while their columns use a PC_ prefix, so
            // renaming either side means updating these strings.
            this.Property(t => t.PontoControleLatitude).HasColumnName("PC_LATITUDE");
            this.Property(t => t.PontoControleLongitude).HasColumnName("PC_LONGITUDE");
            this.Property(t => t.PontoControleRaio).HasColumnName("PC_RAIO");
            // CodigoRotograma is mapped only as a plain column; this class configures no
            // relationship to Rotograma for it, unlike LinhaEnlaceItinerarioMap.
            this.Property(t => t.CodigoRotograma).HasColumnName("CODIGOROTOGRAMA");
            this.Property(t => t.VigenciaDe).HasColumnName("VIGENCIA_DE");
            this.Property(t => t.VigenciaAte).HasColumnName("VIGENCIA_ATE");
            // PossuiRegraSentido gets only a column name, without the fixed-length one-character
            // settings given to the other two flags.
            this.Property(t => t.PossuiRegraSentido).HasColumnName("POSSUI_REGRA_SENTIDO");

            // Relationships
            this.HasRequired(t => t.Linha)
                .WithMany(t => t.LinhasEntidades)
                .HasForeignKey(d => d.CodigoLinha);
        }
    }
}
