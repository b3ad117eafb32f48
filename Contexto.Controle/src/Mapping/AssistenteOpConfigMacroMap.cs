/*
 * Maps AssistenteOpConfigMacro onto OP_ASSIST_CONFIG_MACRO, giving it a database-generated key and
 * one column per property.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping
{
    public class AssistenteOpConfigMacroMap : EntityTypeConfiguration<AssistenteOpConfigMacro>
    {
        public AssistenteOpConfigMacroMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("OP_ASSIST_CONFIG_MACRO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoCodigoConfig reads CODIGO_OP_ASSIST_CONFIG, the same column name
            // AssistenteOpConfigAplicacao uses for its link; no relationship is configured here,
            // so it stays a plain key value.
            this.Property(t => t.CodigoCodigoConfig).HasColumnName("CODIGO_OP_ASSIST_CONFIG");
            this.Property(t => t.CodigoMacroArvore).HasColumnName("CODIGO_MACROARVORE");            
            this.Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
            this.Property(t => t.PosicaoMacro).HasColumnName("POSICAO_MACRO");
        }
    }
}
