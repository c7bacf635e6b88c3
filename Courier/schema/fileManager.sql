CREATE TABLE Upgrade (ID Integer PRIMARY KEY, ModuleFile Text, TempFile Text, RestartNow YESNO, ExecuteNow YESNO, SystemFile YESNO);
CREATE TABLE Files (ID Integer PRIMARY KEY, File Text, Version Text);
