/*
 * Maps finished-day records onto VIEW_FILTRO_FINALIZADOS under the Firebird schema. Each record is
 * a flat row with an execution date, a cancel flag, driver, vehicle and terminal fields, and two
 * groups of line fields. No relationships are declared, so every value comes from the row itself
 * and nothing is loaded through navigations.
 */
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class FinalizadosDiaMap : EntityTypeConfiguration<FinalizadoDia>
    {
        public FinalizadosDiaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Codigo is marked Identity, so EF never sends it on insert and expects the store to
            // supply it.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Cancelado must be present and is treated as a fixed one-character value. With EF
            // validation on, a null or longer string is rejected when saving.
            this.Property(t => t.Cancelado).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("VIEW_FILTRO_FINALIZADOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            this.Property(t => t.Cancelado).HasColumnName("CANCELADO");
            this.Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");
            this.Property(t => t.IdentificadorTabela).HasColumnName("IDENTIFICADOR_TABELA");
            this.Property(t => t.NomeMotorista).HasColumnName("NOME_MOTORISTA");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.IdentificadorVeiculo).HasColumnName("IDENTIFICADOR_VEICULO");
            this.Property(t => t.IdentificadorMotorista).HasColumnName("IDENTIFICADOR_MOTORISTA");
            this.Property(t => t.CodigoGrupoEntidade).HasColumnName("CODIGO_GRUPO_ENTIDADE");
            this.Property(t => t.DescricaoTerminal).HasColumnName("DESCRICAO_TERMINAL");
            // The T-prefixed and LT-prefixed properties form two parallel groups, each holding a
            // line code, identifier, description and validity end. Every column string must match
            // the view's column name exactly as written, or queries against the view fail.
            this.Property(t => t.TCodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.TIdentificadorLinha).HasColumnName("TERMINAL_LINHA_IDENTFICADOR");
            this.Property(t => t.TDescricaoLinha).HasColumnName("T_LINHA_DESCRICAO");
            this.Property(t => t.TVigenciaAte).HasColumnName("T_VIGENCIA_ATE");
            this.Property(t => t.LTCodigoLinha).HasColumnName("LT_CODIGO_LINHA");
            this.Property(t => t.LTIdentificadorLinha).HasColumnName("LT_LINHA_IDENTIFICADOR");
            this.Property(t => t.LTDescricaoLinha).HasColumnName("LT_LINHA_DESCRICAO");
            this.Property(t => t.LTVigenciaAte).HasColumnName("LT_VIGENCIA_ATE");
            // CodigoOperacao and CodigoEmpresa are mapped as plain values, and no foreign keys are
            // declared on this entity.
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
        }
    }
}
