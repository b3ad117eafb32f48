/*
 * Maps the SetorRotaInstrucao entity to the SETORES_ROTAS_INSTRUCOES table in the Firebird schema
 * for Entity Framework 6, keyed by Codigo and with each column named explicitly.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorRotas.Mapping
{
    public class SetorRotaInstrucaoMap : EntityTypeConfiguration<SetorRotaInstrucao>
    {
        public SetorRotaInstrucaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Inserts leave Codigo for the database to assign, and EF reads the generated value
            // back onto the entity after SaveChanges.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            this.ToTable("SETORES_ROTAS_INSTRUCOES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            this.Property(t => t.Instrucao).HasColumnName("INSTRUCAO");
            this.Property(t => t.Titulo).HasColumnName("TITULO");
        }
    }
}
