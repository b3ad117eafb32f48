/*
 * Maps OperacaoMacrosetores onto OPERACOES_MACROSETORES in the "Firebird" schema.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    public class OperacaoMacrosetoresMap : EntityTypeConfiguration<OperacaoMacrosetores>
    {
        public OperacaoMacrosetoresMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);


            // Table & Column Mappings
            ToTable("OPERACOES_MACROSETORES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoOperacao and CodigoMacrosetor are mapped as plain values without declared
            // relationships, so EF does not check them against any other table.
            Property(t => t.CodigoOperacao).HasColumnName("CODIGOOPERACAO");
            Property(t => t.CodigoMacrosetor).HasColumnName("CODIGOMACROSETOR");
        }
    }
}
