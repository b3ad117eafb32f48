/*
 * Maps the Veiculo entity to the VEICULOS table in the Firebird schema. The constructor sets the
 * key and column facets first, then the column names, then the vehicle's required links to a type
 * and a company.
 */
#region .

using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;

#endregion

namespace Contexto.Operacao.Mapping
{
    public class VeiculosMap : EntityTypeConfiguration<Veiculo>
    {
        #region .

        public VeiculosMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // The database generates CODIGO on insert, and Entity Framework reads it back into
            // Codigo.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Identificador may hold at most 10 characters.
            Property(t => t.Identificador).HasMaxLength(10);
            // CodigoTipo is marked required here, which also matches the required Tipo link below.
            Property(t => t.CodigoTipo).IsRequired();
            // Apagado is a non-nullable one-character fixed-width column.
            Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            ToTable("VEICULOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            Property(t => t.Cadeirante).HasColumnName("CADEIRANTE");
            Property(t => t.Placa).HasColumnName("PLACA");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");

            // Relationships
            HasRequired(t => t.Tipo)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(t => t.CodigoTipo);

            // The company link is required, so CodigoEmpresa must be set. Each vehicle appears in
            // the Veiculos collection of both its type and its company.
            HasRequired(t => t.Empresa)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(t => t.CodigoEmpresa);
        }

        #endregion
    }
}
