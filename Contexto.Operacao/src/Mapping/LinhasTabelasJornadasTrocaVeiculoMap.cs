/*
 * Maps the LinhaTabelaJornadaTrocaVeiculo entity onto VIEW_LTJ_TROCA_VEICULO. Each row carries
 * line, table and journey identifiers, a flag for each weekday and an optional vehicle code for
 * each weekday. The flags are required one-character columns, the column names are set per
 * property, and each weekday's vehicle code is configured as its own optional foreign key to a
 * vehicle entity. Each weekday repeats the same three pieces in separate blocks: a flag, a vehicle
 * code column and a relationship.
 */
using Contexto.Operacao.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Mapping
{
    public class LinhasTabelasJornadasTrocaVeiculoMap : EntityTypeConfiguration<LinhaTabelaJornadaTrocaVeiculo>
    {
        public LinhasTabelasJornadasTrocaVeiculoMap()
        {
            #region Identificacoes
            // EF identifies each loaded row by Codigo, so the view must not return two rows with
            // the same CODIGO.
            this.HasKey(t => t.Codigo);

            // Marked as database-generated, so EF sends no value for it on insert.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            #endregion

            #region Características
            // Segunda through Domingo are each a non-null, fixed-length, single-character column.
            // EF validation rejects a null flag when saving.
            this.Property(t => t.Segunda)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Terca)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Quarta)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Quinta)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Sexta)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Sabado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Domingo)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            #endregion            
            
            #region Tabela & Relacionamentos
            this.ToTable("VIEW_LTJ_TROCA_VEICULO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGO_LINHA");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.IdentificadorLinha).HasColumnName("IDENTIFICADOR_LINHA");
            this.Property(t => t.IdentificadorTabela).HasColumnName("IDENTIFICADOR_TABELA");
            this.Property(t => t.IdentificadorJornada).HasColumnName("IDENTIFICADOR_JORNADA");
            this.Property(t => t.DescricaoLinha).HasColumnName("DESCRICAO_LINHA");
            this.Property(t => t.Segunda).HasColumnName("SEGUNDA");
            this.Property(t => t.Terca).HasColumnName("TERCA");
            this.Property(t => t.Quarta).HasColumnName("QUARTA");
            this.Property(t => t.Quinta).HasColumnName("QUINTA");
            this.Property(t => t.Sexta).HasColumnName("SEXTA");
            this.Property(t => t.Sabado).HasColumnName("SABADO");
            this.Property(t => t.Domingo).HasColumnName("DOMINGO");
            // Each day has its own vehicle code column, so one journey can name a different
            // vehicle for each day of the week.
            this.Property(t => t.CodigoVeiculoSegunda).HasColumnName("CODIGO_VEICULO_SEGUNDA");
            this.Property(t => t.CodigoVeiculoTerca).HasColumnName("CODIGO_VEICULO_TERCA");
            this.Property(t => t.CodigoVeiculoQuarta).HasColumnName("CODIGO_VEICULO_QUARTA");
            this.Property(t => t.CodigoVeiculoQuinta).HasColumnName("CODIGO_VEICULO_QUINTA");
            this.Property(t => t.CodigoVeiculoSexta).HasColumnName("CODIGO_VEICULO_SEXTA");
            this.Property(t => t.CodigoVeiculoSabado).HasColumnName("CODIGO_VEICULO_SABADO");
            this.Property(t => t.CodigoVeiculoDomingo).HasColumnName("CODIGO_VEICULO_DOMINGO");
            // CodigoUsuario, HoraInicioJornada and HoraFimJornada have no relationship or length
            // set here and keep the defaults EF infers from their types.
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            this.Property(t => t.HoraInicioJornada).HasColumnName("HORA_INICIO_JORNADA");
            this.Property(t => t.HoraFimJornada).HasColumnName("HORA_FIM_JORNADA");
            #endregion
            // HasOptional lets CodigoVeiculoSegunda be null, meaning no vehicle for that day. When
            // it is set, VeiculoSegunda refers to the vehicle with that key.
            this.HasOptional(t => t.VeiculoSegunda)
            .WithMany(t => t.VeiculosJornadasSegunda)
                .HasForeignKey(d => d.CodigoVeiculoSegunda);
            // The vehicle side exposes a separate collection for each weekday, so each day is a
            // separate relationship and a vehicle can list its Tuesday journeys apart from its
            // Monday ones.
            this.HasOptional(t => t.VeiculoTerca)
            .WithMany(t => t.VeiculosJornadasTerca)
                .HasForeignKey(d => d.CodigoVeiculoTerca);
            this.HasOptional(t => t.VeiculoQuarta)
            .WithMany(t => t.VeiculosJornadasQuarta)
                .HasForeignKey(d => d.CodigoVeiculoQuarta);
            this.HasOptional(t => t.VeiculoQuinta)
            .WithMany(t => t.VeiculosJornadasQuinta)
                .HasForeignKey(d => d.CodigoVeiculoQuinta);
            this.HasOptional(t => t.VeiculoSexta)
            .WithMany(t => t.VeiculosJornadasSexta)
                .HasForeignKey(d => d.CodigoVeiculoSexta);
            this.HasOptional(t => t.VeiculoSabado)
            .WithMany(t => t.VeiculosJornadasSabado)
                .HasForeignKey(d => d.CodigoVeiculoSabado);
            // Sunday's vehicle follows the same optional pattern as the six days before it, with
            // its own inverse collection VeiculosJornadasDomingo.
            this.HasOptional(t => t.VeiculoDomingo)
            .WithMany(t => t.VeiculosJornadasDomingo)
                .HasForeignKey(d => d.CodigoVeiculoDomingo);

        }
    }
}
