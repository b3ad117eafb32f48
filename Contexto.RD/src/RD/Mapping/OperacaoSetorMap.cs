using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Link table between operations and sectors. It also carries CodigoAgenda, with its own
    /// identity key and no declared relationships.
    /// </summary>
    public class OperacaoSetorMap : EntityTypeConfiguration<OperacaoSetor>
    {
        public OperacaoSetorMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);


            // Table & Column Mappings
            ToTable("OPERACOES_SETORES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACAO");
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.CodigoAgenda).HasColumnName("CODIGOAGENDA");
        }
    }
}
