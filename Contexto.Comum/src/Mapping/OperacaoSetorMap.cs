/*
 * Maps OperacaoSetor to table OPERACOES_SETORES under schema "Firebird", with a key generated by
 * the database and three code columns.
 */
using Contexto.Comum.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class OperacaoSetorMap : EntityTypeConfiguration<OperacaoSetor>
    {
        public OperacaoSetorMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("OPERACOES_SETORES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // These code columns are plain scalars: this map sets no navigation or foreign key for
            // them, and their column names have no underscores.
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACAO");
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            this.Property(t => t.CodigoAgenda).HasColumnName("CODIGOAGENDA");
        }
    }
}
