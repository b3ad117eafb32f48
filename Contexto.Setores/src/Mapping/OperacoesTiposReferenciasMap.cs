/*
 * Maps OperacaoTipoReferencia to the OPERACOES_TIPOSREFERNCIAS table in the Firebird schema. The
 * codes are stored as plain columns, and the ReferenciaTipo and Operacao navigations are left out
 * of the model.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class OperacoesTiposReferenciasMap : EntityTypeConfiguration<OperacaoTipoReferencia>
    {
        public OperacoesTiposReferenciasMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Codigo is filled by the database on insert.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //Properts
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // The column name differs from the property name and must match the database column
            // exactly.
            Property(t => t.CodigoTipoReferencias).HasColumnName("CODIGOTIPOSREFENCIAS");
            Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            Property(t => t.Referenciavel).HasColumnName("REFERENCIAVEL");

            // Relationships
            Ignore(t => t.ReferenciaTipo);
            // With both navigations ignored, EF never loads or saves them.
            Ignore(t => t.Operacao);

            ToTable("OPERACOES_TIPOSREFERNCIAS", "Firebird");
        }
    }
}
