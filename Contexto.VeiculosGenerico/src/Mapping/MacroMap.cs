using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class MacroMap : EntityTypeConfiguration<Macros>
    {
        public MacroMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("MACROS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            // Apagado is unconstrained here, unlike the one-character flag in OperacoesMap.
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Status).HasColumnName("STATUS");
            Property(t => t.DataHoraAtivacao).HasColumnName("DATAHORA_ATIVACAO");
            // CRC and Versao have no concurrency or length rule set on them here.
            Property(t => t.CRC).HasColumnName("CRC");
            Property(t => t.Versao).HasColumnName("VERSAO");
        }
    }
}
