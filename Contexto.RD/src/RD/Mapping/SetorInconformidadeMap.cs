using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Maps SetorInconformidade to SETORES_INCONFORMIDADES, with an identity key and no
    /// relationships configured.
    /// </summary>
    public class SetorInconformidadeMap : EntityTypeConfiguration<SetorInconformidade>
    {
        public SetorInconformidadeMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("SETORES_INCONFORMIDADES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoCumprimento).HasColumnName("CODIGOCUMPRIMENTO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            // The column names NR_INCONFORMIDADES and NR_QUEIMADOS are abbreviated and plural,
            // unlike the property names, so they must be named explicitly.
            this.Property(t => t.NumeroInconformidade).HasColumnName("NR_INCONFORMIDADES");
            this.Property(t => t.NumeroQueimados).HasColumnName("NR_QUEIMADOS");
            // The record holds both a sequence range and a time range as separate start and end
            // columns.
            this.Property(t => t.SequenciaInicio).HasColumnName("SEQUENCIA_INICIO");
            this.Property(t => t.SequenciaFim).HasColumnName("SEQUENCIA_FIM");
            this.Property(t => t.DataHoraInicio).HasColumnName("DATAHORA_INICIO");
            this.Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
        }
    }
}
