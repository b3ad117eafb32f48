/*
 * Configures Empresa for the EMPRESAS table under the schema name Firebird, with a
 * database-generated key, length limits on three text properties and an explicit column name for
 * each mapped property.
 */
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    public class EmpresaMap : EntityTypeConfiguration<Empresa>
    {
        public EmpresaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // EF checks these maximum lengths when it validates on SaveChanges. A Descricao longer
            // than 250 characters fails validation before any SQL is sent.
            Property(t => t.Descricao)
                .HasMaxLength(250);
            Property(t => t.RazaoSocial)
                .HasMaxLength(250);
            Property(t => t.CNPJ)
                .HasMaxLength(20);
            // Table & Column Mappings
            ToTable("EMPRESAS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.RazaoSocial).HasColumnName("RAZAOSOCIAL");
            Property(t => t.CNPJ).HasColumnName("CNPJ");                        
            // CodigoEmpresaPlanejamento is only a column here; no relationship is configured for
            // it.
            Property(t => t.CodigoEmpresaPlanejamento).HasColumnName("CODIGO_EMPRESAPLANEJAMENTO");            
        }
    }
}
