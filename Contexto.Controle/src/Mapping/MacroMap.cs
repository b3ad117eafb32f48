/*
 * Maps the Macros entity onto the MACROS table, with a database-generated key and one column per
 * property.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping
{
    public class MacroMap : EntityTypeConfiguration<Macros>
    {
        public MacroMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("MACROS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoOperacao is a plain key value, and no relationship to Operacoes is configured
            // here.
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.DataHoraAtivacao).HasColumnName("DATAHORA_ATIVACAO");
            // CRC and Versao are stored as given; this mapping neither computes them nor marks
            // them as concurrency tokens, so EF does not compare them when updating.
            this.Property(t => t.CRC).HasColumnName("CRC");
            this.Property(t => t.Versao).HasColumnName("VERSAO");
        }
    }
}
