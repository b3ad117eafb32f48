/*
 * Maps SetorManualConfiguracao onto SETORES_MANUAIS_CONFIGURACOES in the Firebird schema, with a
 * key that the database generates.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class SetoresManuaisConfiguracoesMap : EntityTypeConfiguration<SetorManualConfiguracao>
    {
        public SetoresManuaisConfiguracoesMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("SETORES_MANUAIS_CONFIGURACOES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // No relationship is configured in this map, so CodigoOperacao, CodigoMacro and the
            // three MacroArvore columns are stored and read as plain values without navigations.
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            Property(t => t.CodigoMacro).HasColumnName("CODIGO_MACRO");
            Property(t => t.MacroArvoreSetor).HasColumnName("MACRO_ARVORE_SETOR");
            Property(t => t.MacroArvoreRegional).HasColumnName("MACRO_ARVORE_REGIONAL");
            Property(t => t.MacroArvoreServico).HasColumnName("MACRO_ARVORE_SERVICO");
        }
    }
}
