-- The HITS release-note schema. Software changes and service requests are made by other HITS modules.
CREATE TABLE SoftwareChange (
	SoftwareChangeNumber INTEGER PRIMARY KEY,
	Summary TEXT
);

CREATE TABLE ReleaseNote (
	ReleaseNoteKey INTEGER PRIMARY KEY,
	ReleaseNoteType TEXT,
	ReleaseNoteBy INTEGER,
	EffectiveDate DATETIME,
	SoftwareChange INTEGER,
	ProductFamily TEXT,
	NoteText TEXT,
	CustDistributable BOOLEAN,
	QAReviewedBy INTEGER,          -- NULL until the note is assigned
	QAReviewedDateTime DATETIME,   -- DateTime.MinValue until the note is completed or assigned to no one
	QAComments TEXT
);

CREATE TABLE ReleaseNoteComponent (
	ComponentKey INTEGER PRIMARY KEY,
	ReleaseNoteKey INTEGER NOT NULL REFERENCES ReleaseNote,
	ComponentType TEXT,
	ComponentName TEXT
);

CREATE TABLE HITSServiceRequest (
	ServiceRequestNumber INTEGER PRIMARY KEY,
	FixedBy INTEGER,
	Summary TEXT
);

CREATE TABLE ServReqRelNote (
	ReleaseNoteKey INTEGER NOT NULL REFERENCES ReleaseNote,
	ServiceRequestNumber INTEGER NOT NULL REFERENCES HITSServiceRequest,
	PRIMARY KEY (ReleaseNoteKey, ServiceRequestNumber)
);
