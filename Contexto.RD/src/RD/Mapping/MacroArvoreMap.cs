using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps MacroArvore to MACROS_ARVORE in the Firebird schema. Only Codigo is configured as a
    /// key; CodigoMacro is a plain column here, so no relationship to Macros is declared.
    /// </summary>
    public class MacroArvoreMap : EntityTypeConfiguration<MacroArvore>
    {
        public MacroArvoreMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);


            // Table & Column Mappings
            ToTable("MACROS_ARVORE", "Firebird");
            // Column names must match the Firebird table exactly; EF would otherwise derive names
            // from the property names.
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoMacro).HasColumnName("CODIGO_MACRO");
            Property(t => t.Status).HasColumnName("STATUS");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Posicao).HasColumnName("POSICAO");
            Property(t => t.Tipo).HasColumnName("TIPO");
            Property(t => t.Valor).HasColumnName("VALOR");
        }
    }
}
