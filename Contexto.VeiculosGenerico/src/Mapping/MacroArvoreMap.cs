using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class MacroArvoreMap : EntityTypeConfiguration<MacroArvore>
    {
        public MacroArvoreMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("MACROS_ARVORE", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoMacro is a plain code. No relationship to MACROS is configured, so reaching
            // the macro takes a separate query.
            Property(t => t.CodigoMacro).HasColumnName("CODIGO_MACRO");
            Property(t => t.Status).HasColumnName("STATUS");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            // Apagado has no length or required rule here, unlike in the OPERACOES mapping.
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Posicao).HasColumnName("POSICAO");
            Property(t => t.Tipo).HasColumnName("TIPO");
            Property(t => t.Valor).HasColumnName("VALOR");
        }
    }
}
