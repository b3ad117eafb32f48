using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    public class OperacaoTecnologiaMap : EntityTypeConfiguration<OperacaoTecnologia>
    {
        public OperacaoTecnologiaMap()
        {
            this.HasKey(t => t.Codigo);

            // None: the database does not generate CODIGO, so the caller must set a unique value
            // before insert. An unset key is sent as its default.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            this.ToTable("OPERACOES_TECNOLOGIA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.CodigoTecnologia).HasColumnName("CODIGOTECNOLOGIA");

            // Optional: CODIGOOPERACOES may be null. CodigoTecnologia has no navigation and is not
            // checked by EF.
            this.HasOptional(t => t.Operacao)
                .WithMany(t => t.OperacoesTecnologias)
                .HasForeignKey(d => d.CodigoOperacoes);
        }
    }
}
