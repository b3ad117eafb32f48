/*
 * Maps the Motoristas Empresa entity to the EMPRESAS table and configures only its key column,
 * CODIGO, as database generated.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class EmpresaMap : EntityTypeConfiguration<Empresa>
    {
        public EmpresaMap()
        {
            // Chave Primária
            this.HasKey(t => t.Codigo);
            // Identity means an insert leaves Codigo to the database and reads the generated value
            // back.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Mapeamento
            this.ToTable("EMPRESAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
        }
    }
}
