/*
 * Maps the LinhasTabelasMinMotorista entity onto the LINHAS_TABELAS_MINMOTORISTA table in the
 * Firebird schema, with a database-generated key and a linha-tabela code column, and configures no
 * navigation relationship.
 */
namespace Contexto.Operacao.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.Operacao.Entidades;

    public class LinhasTabelasMinMotoristaMap : EntityTypeConfiguration<LinhasTabelasMinMotorista>
    {
        public LinhasTabelasMinMotoristaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            this.ToTable("LINHAS_TABELAS_MINMOTORISTA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoLinhaTabela is mapped only as a scalar column, so EF enforces no foreign key
            // or navigation for it.
            this.Property(t => t.CodigoLinhaTabela).HasColumnName("CODIGO_LINHATABELA");
        }
    }
}
