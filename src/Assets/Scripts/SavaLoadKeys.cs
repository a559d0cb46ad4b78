//保存、加载用到的键值
public class SavaLoadKeys
{
    //商品从属分类
    public enum Cbelongto
    {
        //配饰
        C_Other = 11
    }
}
