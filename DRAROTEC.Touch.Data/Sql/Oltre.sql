-- Database Oltre (gestionale): tabelle e stored procedure usate dal terminale touch.
-- Eseguire con SqlClientUtility.ExecuteSqlBatchFile sul database già creato.

CREATE TABLE opzioni (
	opz_cod								int NOT NULL PRIMARY KEY,
	opz_ins_diretto_ore_ope_da_touch	bit NULL
)
GO

CREATE TABLE clienti (
	cli_cod			nvarchar(36) NOT NULL PRIMARY KEY,
	cli_nome		nvarchar(100) NULL,
	cli_ass_o_cp	tinyint NOT NULL DEFAULT 0
)
GO

CREATE TABLE veicoli (
	vei_cod				nvarchar(36) NOT NULL PRIMARY KEY,
	cli_cod				nvarchar(36) NULL REFERENCES clienti (cli_cod),
	vei_descr			nvarchar(100) NULL,
	vei_targa			nvarchar(20) NULL,
	vei_telaio			nvarchar(30) NULL,
	vei_vernice			nvarchar(50) NULL,
	vei_codice_colore	nvarchar(30) NULL,
	vei_num_sma			smallint NOT NULL DEFAULT 0,
	vei_data_imma		datetime NOT NULL,
	vei_ultima_modifica	datetime NULL
)
GO

CREATE TABLE tipologie_lav (
	tla_cod			int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	tla_descr		nvarchar(100) NULL,
	tla_is_default	bit NOT NULL DEFAULT 0,
	tla_row_ver		rowversion
)
GO

CREATE TABLE reparti (
	rep_cod			int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	rep_descr		nvarchar(100) NULL,
	rep_is_default	bit NOT NULL DEFAULT 0,
	rep_row_ver		rowversion
)
GO

CREATE TABLE reparti_x_tipolav (
	tla_cod				int NOT NULL REFERENCES tipologie_lav (tla_cod),
	rep_cod				int NOT NULL REFERENCES reparti (rep_cod),
	rep_order_number	tinyint NOT NULL,
	rep_cod_next		int NULL REFERENCES reparti (rep_cod),
	PRIMARY KEY (tla_cod, rep_order_number)
)
GO

CREATE TABLE stati_lavorazione (
	statlav_descr		nvarchar(50) NOT NULL PRIMARY KEY,
	statlav_predefinito	bit NOT NULL DEFAULT 0
)
GO

CREATE TABLE pratiche (
	pra_cod					uniqueidentifier NOT NULL PRIMARY KEY,
	vei_cod					nvarchar(36) NULL REFERENCES veicoli (vei_cod),
	tla_cod					int NULL REFERENCES tipologie_lav (tla_cod),
	rep_order_number		tinyint NULL,
	pra_stato				nvarchar(50) NULL,
	pra_stato_lavorazione	nvarchar(50) NULL,
	pra_data_entr			datetime NULL,
	pra_data_prevista_cons	datetime NULL
)
GO

CREATE TABLE documenti (
	doc_cod							nvarchar(36) NOT NULL PRIMARY KEY,
	pra_cod							uniqueidentifier NULL REFERENCES pratiche (pra_cod),
	doc_tipo						tinyint NOT NULL,
	doc_numero						int NOT NULL,
	doc_anno						smallint NOT NULL,
	doc_data						datetime NOT NULL,
	doc_sco_perc_man				float NOT NULL DEFAULT 0,
	doc_sco_perc_mat				float NOT NULL DEFAULT 0,
	doc_sco_perc_ric				float NOT NULL DEFAULT 0,
	doc_sco_perc_voci_complementari	float NOT NULL DEFAULT 0,
	doc_note						nvarchar(max) NULL,
	doc_prezzo_sma_ms				money NOT NULL DEFAULT 0,
	doc_prezzo_sma_ds				money NOT NULL DEFAULT 0,
	doc_prezzo_sma_me				money NOT NULL DEFAULT 0,
	doc_prezzo_sma_mi				money NOT NULL DEFAULT 0,
	doc_prezzo_sma_pe				money NOT NULL DEFAULT 0,
	doc_prezzo_fondo				money NOT NULL DEFAULT 0,
	doc_prezzo_trasparente			money NOT NULL DEFAULT 0,
	doc_tipo_calcolo				tinyint NOT NULL DEFAULT 0,
	doc_stato_accessori				tinyint NOT NULL DEFAULT 0,
	doc_stato_modified_extern		tinyint NOT NULL DEFAULT 0
)
GO

-- Voci della scheda lavori; le ore degli operai hanno vocdoc_tipo 26 (VoceTypes.Operaio).
CREATE TABLE voci_documenti (
	vocdoc_cod		int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	doc_cod			nvarchar(36) NOT NULL REFERENCES documenti (doc_cod),
	vocdoc_tipo		smallint NOT NULL,
	vocdoc_descr	nvarchar(255) NULL,
	ope_key			int NULL,
	att_ope_key		int NULL,
	att_base_cod	smallint NULL,
	vocdoc_data		datetime NULL,
	vocdoc_ore		int NOT NULL DEFAULT 0,
	vocdoc_min		int NOT NULL DEFAULT 0
)
GO

CREATE TABLE attivita_operai (
	att_ope_key		int NOT NULL PRIMARY KEY,
	att_ope_descr	nvarchar(100) NULL,
	att_base_cod	smallint NULL
)
GO

CREATE TABLE operai (
	ope_cod					int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ope_nome				nvarchar(100) NULL,
	ope_pin					nvarchar(10) NULL,
	ope_cod_fisc			nvarchar(16) NULL,
	ope_data_nascita		datetime NULL,
	ope_indirizzo			nvarchar(100) NULL,
	ope_citta				nvarchar(50) NULL,
	ope_tel					nvarchar(30) NULL,
	ope_cell				nvarchar(30) NULL,
	ope_data_assunzione		datetime NULL,
	ope_coniug				bit NOT NULL DEFAULT 0,
	ope_ha_coniug_carico	bit NOT NULL DEFAULT 0,
	ope_num_figli			tinyint NOT NULL DEFAULT 0,
	ope_num_figli_carico	tinyint NOT NULL DEFAULT 0,
	ope_fl_cancellato		bit NOT NULL DEFAULT 0,
	ope_key					int NULL,
	att_ope_key				int NULL,
	ope_machine_id			nvarchar(50) NULL,
	ope_foto_data			image NULL,
	ope_ore_prod_perc		float NULL
)
GO

CREATE TABLE ore_badge (
	bad_cod					int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	bad_inizio				datetime NULL,
	bad_fine				datetime NULL,
	bad_causale				tinyint NOT NULL,
	bad_terminale			tinyint NOT NULL DEFAULT 0,
	bad_stato				smallint NOT NULL DEFAULT 0,
	bad_row_ver				rowversion,
	bad_fl_contemporanea	bit NOT NULL DEFAULT 0,
	ope_cod					int NOT NULL REFERENCES operai (ope_cod),
	att_ope_badge_att_cod	smallint NOT NULL DEFAULT 0,
	doc_numero				int NULL,
	doc_anno				smallint NULL,
	doc_cod					nvarchar(36) NULL
)
GO

CREATE TABLE i40_x_ore_badge (
	i40xbad_cod				int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	bad_cod					int NOT NULL REFERENCES ore_badge (bad_cod),
	ris40_id				nvarchar(36) NULL,
	log40_token				nvarchar(50) NULL,
	i40xbad_fattore_scalare	real NOT NULL DEFAULT 1
)
GO

CREATE TABLE ore_presenza (
	orepre_prog			int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	orepre_data			datetime NOT NULL,
	orepre_ora_entrata	tinyint NULL,
	orepre_min_entrata	tinyint NULL,
	orepre_ora_uscita	tinyint NULL,
	orepre_min_uscita	tinyint NULL,
	ope_key				int NOT NULL
)
GO

CREATE TABLE ore_azienda (
	oreazi_prog	int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	oreazi_data	datetime NOT NULL,
	oreazi_ore	tinyint NULL,
	oreazi_min	tinyint NULL,
	ope_key		int NOT NULL
)
GO

CREATE TABLE fornitori (
	forn_cod		int NOT NULL PRIMARY KEY,
	forn_rag_soc	nvarchar(100) NULL
)
GO

CREATE TABLE ordini (
	ord_cod		int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ord_row_ver	rowversion,
	ord_numero	int NOT NULL,
	ord_data	datetime NULL,
	ord_stato	tinyint NOT NULL DEFAULT 0,
	forn_cod	int NULL REFERENCES fornitori (forn_cod)
)
GO

CREATE TABLE voci_ordini (
	vocord_cod					int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	vocord_stato				tinyint NOT NULL DEFAULT 0,
	vocord_descr				nvarchar(255) NULL,
	vocord_cod_costr			nvarchar(50) NULL,
	vocord_qta					float NOT NULL DEFAULT 0,
	vocord_prezzo				money NOT NULL DEFAULT 0,
	vocord_sconto_perc			float NOT NULL DEFAULT 0,
	vocord_prezzo_scontato		money NOT NULL DEFAULT 0,
	vocord_data_prevista_cons	datetime NULL,
	vocord_data_effettiva_cons	datetime NULL,
	vocord_doc_tipo				tinyint NOT NULL,
	vocord_doc_numero			int NOT NULL,
	vocord_doc_data				datetime NOT NULL,
	ord_cod						int NOT NULL REFERENCES ordini (ord_cod)
)
GO

CREATE TABLE corr_id (
	corr_type		tinyint NOT NULL,
	corr_type_id0	tinyint NOT NULL DEFAULT 0,
	corr_type_id1	tinyint NOT NULL DEFAULT 0,
	corr_type_id2	tinyint NOT NULL DEFAULT 0,
	corr_id0		nvarchar(50) NULL,
	corr_id1		nvarchar(50) NULL,
	corr_id2		nvarchar(50) NULL
)
GO

CREATE TABLE fotografie (
	foto_cod				int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	foto_tipo				nvarchar(255) NULL,
	foto_descr				nvarchar(255) NULL,
	foto_nome				nvarchar(255) NULL,
	foto_formato			int NOT NULL DEFAULT 10,
	pra_cod					uniqueidentifier NULL REFERENCES pratiche (pra_cod),
	foto_date				datetime NULL,
	foto_data				image NULL,
	foto_file_content		varbinary(max) NULL,
	foto_infocar_repair_id	int NOT NULL DEFAULT 0,
	f3d_codice				nvarchar(32) NULL,
	f3d_firma				nvarchar(32) NULL,
	textrasp				real NULL,
	zoomx					real NULL,
	zoomy					real NULL,
	panx					real NULL,
	pany					real NULL,
	alphaz					real NULL,
	def						bit NULL,
	fovy					float NULL,
	orthoy					float NULL,
	arx						real NULL,
	ary						real NULL,
	dtx						real NULL,
	dty						real NULL,
	drawmode				int NULL,
	perspective				bit NULL
)
GO

CREATE TABLE immagini (
	img_cod		int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	img_descr	nvarchar(255) NULL,
	img_nome	nvarchar(255) NULL,
	img_data	image NULL,
	pra_cod		uniqueidentifier NULL REFERENCES pratiche (pra_cod)
)
GO

CREATE TABLE carrozzerie (
	car_cod			int NOT NULL PRIMARY KEY,
	car_nome		nvarchar(100) NULL,
	car_cod_fisc	nvarchar(16) NULL,
	car_pi			nvarchar(16) NULL,
	car_azienda		bit NOT NULL DEFAULT 0
)
GO

-- Testata della pratica per lo storico.
CREATE PROCEDURE p_load_header_history_data
	@PraCod uniqueidentifier
AS
BEGIN
	SELECT pra_data_entr, pra_data_prevista_cons, pra_stato, pra_stato_lavorazione, vei_targa, cli_nome
		FROM pratiche
		LEFT JOIN veicoli ON pratiche.vei_cod = veicoli.vei_cod
		LEFT JOIN clienti ON veicoli.cli_cod = clienti.cli_cod
		WHERE pra_cod = @PraCod
END
GO

-- Storico della pratica: le timbrature sui suoi documenti, con operaio e mansione.
CREATE PROCEDURE p_load_pratica_history
	@PraCod uniqueidentifier
AS
BEGIN
	SELECT documenti.doc_numero, bad_inizio, bad_fine, bad_causale, ope_nome, att_ope_descr
		FROM ore_badge
		INNER JOIN documenti ON ore_badge.doc_cod = documenti.doc_cod
		INNER JOIN operai ON ore_badge.ope_cod = operai.ope_cod
		LEFT JOIN attivita_operai ON ore_badge.att_ope_badge_att_cod = attivita_operai.att_ope_key
		WHERE documenti.pra_cod = @PraCod
		ORDER BY bad_inizio
END
GO

CREATE PROCEDURE p_insert_fotografie
	@foto_cod int OUTPUT, @foto_tipo nvarchar(255), @foto_descr nvarchar(255), @foto_nome nvarchar(255),
	@foto_formato int, @pra_cod uniqueidentifier, @foto_date datetime, @foto_data image, @foto_infocar_repair_id int,
	@f3d_codice nvarchar(32), @f3d_firma nvarchar(32), @textrasp real, @zoomx real, @zoomy real, @panx real, @pany real,
	@alphaz real, @def bit, @fovy float, @orthoy float, @arx real, @ary real, @dtx real, @dty real, @drawmode int, @perspective bit
AS
BEGIN
	INSERT INTO fotografie (foto_tipo, foto_descr, foto_nome, foto_formato, pra_cod, foto_date, foto_data, foto_infocar_repair_id,
			f3d_codice, f3d_firma, textrasp, zoomx, zoomy, panx, pany, alphaz, def, fovy, orthoy, arx, ary, dtx, dty, drawmode, perspective)
		VALUES (@foto_tipo, @foto_descr, @foto_nome, @foto_formato, @pra_cod, @foto_date, @foto_data, @foto_infocar_repair_id,
			@f3d_codice, @f3d_firma, @textrasp, @zoomx, @zoomy, @panx, @pany, @alphaz, @def, @fovy, @orthoy, @arx, @ary, @dtx, @dty, @drawmode, @perspective);
	SET @foto_cod = SCOPE_IDENTITY()
END
GO

CREATE PROCEDURE p_update_fotografie
	@foto_tipo nvarchar(255), @foto_descr nvarchar(255), @foto_nome nvarchar(255),
	@foto_formato int, @pra_cod uniqueidentifier, @foto_date datetime, @foto_data image, @foto_infocar_repair_id int,
	@f3d_codice nvarchar(32), @f3d_firma nvarchar(32), @textrasp real, @zoomx real, @zoomy real, @panx real, @pany real,
	@alphaz real, @def bit, @fovy float, @orthoy float, @arx real, @ary real, @dtx real, @dty real, @drawmode int, @perspective bit,
	@foto_cod int
AS
BEGIN
	UPDATE fotografie SET foto_tipo = @foto_tipo, foto_descr = @foto_descr, foto_nome = @foto_nome, foto_formato = @foto_formato,
			pra_cod = @pra_cod, foto_date = @foto_date, foto_data = @foto_data, foto_infocar_repair_id = @foto_infocar_repair_id,
			f3d_codice = @f3d_codice, f3d_firma = @f3d_firma, textrasp = @textrasp, zoomx = @zoomx, zoomy = @zoomy, panx = @panx,
			pany = @pany, alphaz = @alphaz, def = @def, fovy = @fovy, orthoy = @orthoy, arx = @arx, ary = @ary, dtx = @dtx, dty = @dty,
			drawmode = @drawmode, perspective = @perspective
		WHERE foto_cod = @foto_cod
END
GO
