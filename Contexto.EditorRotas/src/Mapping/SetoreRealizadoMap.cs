/*
 * Entity Framework configuration that maps SetorRealizado to SETORES_REALIZADOS in the Firebird
 * schema, with an identity key. It records a setor code, a vehicle code, start and end timestamps
 * and an execution date.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.EditorRotas.Entidades;

namespace Contexto.EditorRotas.Mapping
{
    public class SetoreRealizadoMap : EntityTypeConfiguration<SetorRealizado>
    {
        public SetoreRealizadoMap()
        {
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            ToTable("SETORES_REALIZADOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoSetor and CodigoVeiculo are stored as plain values, and no relationship is
            // configured, so EF does not check them against other tables.
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            Property(t => t.DataHoraInicio).HasColumnName("DATAHORA_INICIO");
            Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
            Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
        }
    }
}
