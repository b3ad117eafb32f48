/*
 * Maps OperacaoTipoCliente to OPERACOES_TIPOSCLIENTES in the Firebird schema. Only the scalar
 * columns are kept, and the ClienteTipo and Operacao navigations are excluded from the model.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class OperacoesTiposClientesMap : EntityTypeConfiguration<OperacaoTipoCliente>
    {
        public OperacoesTiposClientesMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            
            //Properts
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // The property name and the column name differ, so the column string must match the
            // database exactly.
            Property(t => t.CodigoTiposClientes).HasColumnName("CODIGOTIPOCLIENTES");
            Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");
            Property(t => t.Referenciavel).HasColumnName("REFERENCIAVEL");

            // Relationships            
            Ignore(t => t.ClienteTipo);
            // Because both navigations are ignored, EF neither loads nor saves any values on them.
            Ignore(t => t.Operacao);
            
            ToTable("OPERACOES_TIPOSCLIENTES", "Firebird");
        }
    }
}
