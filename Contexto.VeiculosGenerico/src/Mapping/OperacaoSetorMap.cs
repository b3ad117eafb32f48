using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class OperacaoSetorMap : EntityTypeConfiguration<OperacaoSetor>
    {
        public OperacaoSetorMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("OPERACOES_SETORES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // The row links an operation to a sector and an agenda by code only, and its column
            // names have no underscores.
            Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACAO");
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.CodigoAgenda).HasColumnName("CODIGOAGENDA");
        }
    }
}
