using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps the Macros entity to MACROS. Codigo is identity-generated, so inserts must leave it
    /// unset and read it back after SaveChanges.
    /// </summary>
    public class MacroMap : EntityTypeConfiguration<Macros>
    {
        public MacroMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);


            // Table & Column Mappings
            ToTable("MACROS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Status).HasColumnName("STATUS");
            // The property and column names differ here (DataHoraAtivacao to DATAHORA_ATIVACAO),
            // so renaming either side needs this line updated.
            Property(t => t.DataHoraAtivacao).HasColumnName("DATAHORA_ATIVACAO");
            Property(t => t.CRC).HasColumnName("CRC");
            Property(t => t.Versao).HasColumnName("VERSAO");
        }
    }
}
