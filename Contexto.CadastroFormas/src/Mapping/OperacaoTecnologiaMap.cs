using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class OperacaoTecnologiaMap : EntityTypeConfiguration<OperacaoTecnologia>
    {
        /// <summary>
        /// Codigo is not generated by the database. Callers must assign it before insert, and a
        /// repeated value fails on save.
        /// </summary>
        public OperacaoTecnologiaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Table & Column Mappings
            this.ToTable("OPERACOES_TECNOLOGIA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // The Operacao link below is optional, so CodigoOperacoes may be null and leave the
            // row without an Operacao.
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            this.Property(t => t.CodigoTecnologia).HasColumnName("CODIGOTECNOLOGIA");

            // Relationships
            this.HasOptional(t => t.Operacao)
                .WithMany(t => t.OperacoesTecnologias)
                .HasForeignKey(d => d.CodigoOperacoes);
        }
    }
}
