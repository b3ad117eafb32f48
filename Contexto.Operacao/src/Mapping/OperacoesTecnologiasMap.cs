/*
 * Maps OperacaoTecnologia to OPERACOES_TECNOLOGIA, pairing an operation code with a technology
 * code; the optional Operacao navigation uses CodigoOperacoes as foreign key and fills
 * Operacoes.OperacoesTecnologias on the other side.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class OperacoesTecnologiasMap : EntityTypeConfiguration<OperacaoTecnologia>
    {
        public OperacoesTecnologiasMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            // No generation: the caller must set a unique Codigo before insert, because the
            // database will not assign one.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Table & Column Mappings
            this.ToTable("OPERACOES_TECNOLOGIA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.CodigoTecnologia).HasColumnName("CODIGOTECNOLOGIA");

            // Relationships
            this.HasOptional(t => t.Operacao)
                .WithMany(t => t.OperacoesTecnologias)
                .HasForeignKey(d => d.CodigoOperacoes);
        }
    }
}
