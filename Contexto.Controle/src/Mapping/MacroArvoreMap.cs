/*
 * Maps MacroArvore onto MACROS_ARVORE with a database-generated key and one column per property;
 * no relationship or length limit is configured here.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping
{
    public class MacroArvoreMap : EntityTypeConfiguration<MacroArvore>
    {
        public MacroArvoreMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("MACROS_ARVORE", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoMacro holds a Macros key as a plain value; because no relationship is set
            // here, EF neither checks it nor loads the macro.
            this.Property(t => t.CodigoMacro).HasColumnName("CODIGO_MACRO");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.Valor).HasColumnName("VALOR");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            // Posicao is stored as given; nothing in this mapping keeps positions unique or
            // ordered.
            this.Property(t => t.Posicao).HasColumnName("POSICAO");
            this.Property(t => t.Tipo).HasColumnName("TIPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
